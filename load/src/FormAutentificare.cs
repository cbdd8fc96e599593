/*
 * Shows a login window that collects a server, database, user and password and opens a MySQL
 * connection with them through MySQLDriverCS. The Upload button first checks that all four fields
 * are filled, then calls Autentificare. Failed attempts are counted in pas, and the application
 * exits on the third failure.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MySQLDriverCS;

namespace load{
public class FormAutentificare : System.Windows.Forms.Form{
	
	private System.Windows.Forms.GroupBox groupBoxAutentificare;
	private System.Windows.Forms.TextBox textBoxCont;
	private System.Windows.Forms.TextBox textBoxParola;
	private System.Windows.Forms.Label labelCont;
	private System.Windows.Forms.Label labelParola;
	private System.Windows.Forms.Button buttonConectare;
	private System.Windows.Forms.Button buttonIesire;
	
	/// <summary>
	/// Number of failed connection attempts so far. It starts at 0 in the constructor.
	/// </summary>
	private int pas;
	/// <summary>
	/// Set by Autentificare before Open is called, so after a failed attempt it still holds the
	/// unopened connection object.
	/// </summary>
	internal MySQLConnection conexiune;
	private System.Windows.Forms.Label labelServer;
	private System.Windows.Forms.TextBox textBoxServer;
	private System.Windows.Forms.Label labelBaza;
	private System.Windows.Forms.TextBox textBoxBaza;
	private System.Windows.Forms.Label label1;
	private System.ComponentModel.Container components = null;
	
	public FormAutentificare()	{
		InitializeComponent();		
		pas=0;
	}
	
	protected override void Dispose(bool disposing)	{
		if (disposing){
			if (components != null)	{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

        private void InitializeComponent()
        {
            groupBoxAutentificare = new System.Windows.Forms.GroupBox();
            labelBaza = new System.Windows.Forms.Label();
            textBoxBaza = new System.Windows.Forms.TextBox();
            labelServer = new System.Windows.Forms.Label();
            textBoxServer = new System.Windows.Forms.TextBox();
            labelParola = new System.Windows.Forms.Label();
            labelCont = new System.Windows.Forms.Label();
            textBoxParola = new System.Windows.Forms.TextBox();
            textBoxCont = new System.Windows.Forms.TextBox();
            buttonConectare = new System.Windows.Forms.Button();
            buttonIesire = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            groupBoxAutentificare.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxAutentificare
            // 
            groupBoxAutentificare.Controls.Add(labelBaza);
            groupBoxAutentificare.Controls.Add(textBoxBaza);
            groupBoxAutentificare.Controls.Add(labelServer);
            groupBoxAutentificare.Controls.Add(textBoxServer);
            groupBoxAutentificare.Controls.Add(labelParola);
            groupBoxAutentificare.Controls.Add(labelCont);
            groupBoxAutentificare.Controls.Add(textBoxParola);
            groupBoxAutentificare.Controls.Add(textBoxCont);
            groupBoxAutentificare.ForeColor = System.Drawing.SystemColors.Info;
            groupBoxAutentificare.Location = new System.Drawing.Point(8, 8);
            groupBoxAutentificare.Name = "groupBoxAutentificare";
            groupBoxAutentificare.Size = new System.Drawing.Size(200, 128);
            groupBoxAutentificare.TabIndex = 0;
            groupBoxAutentificare.TabStop = false;
            groupBoxAutentificare.Text = "Autentification dates";
            // 
            // labelBaza
            // 
            labelBaza.ForeColor = System.Drawing.SystemColors.Info;
            labelBaza.Location = new System.Drawing.Point(22, 48);
            labelBaza.Name = "labelBaza";
            labelBaza.Size = new System.Drawing.Size(48, 16);
            labelBaza.TabIndex = 7;
            labelBaza.Text = "Baza";
            labelBaza.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxBaza
            // 
            textBoxBaza.ForeColor = Color.Red;
            textBoxBaza.Location = new System.Drawing.Point(78, 48);
            textBoxBaza.Name = "textBoxBaza";
            textBoxBaza.TabIndex = 4;
            textBoxBaza.Text = "";
            // 
            // labelServer
            // 
            labelServer.ForeColor = System.Drawing.SystemColors.Info;
            labelServer.Location = new System.Drawing.Point(22, 24);
            labelServer.Name = "labelServer";
            labelServer.Size = new System.Drawing.Size(48, 16);
            labelServer.TabIndex = 5;
            labelServer.Text = "Server";
            labelServer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxServer
            // 
            textBoxServer.ForeColor = Color.Red;
            textBoxServer.Location = new System.Drawing.Point(78, 24);
            textBoxServer.Name = "textBoxServer";
            textBoxServer.TabIndex = 3;
            textBoxServer.Text = "";
            // 
            // labelParola
            // 
            labelParola.ForeColor = System.Drawing.SystemColors.Info;
            labelParola.Location = new System.Drawing.Point(22, 96);
            labelParola.Name = "labelParola";
            labelParola.Size = new System.Drawing.Size(48, 16);
            labelParola.TabIndex = 3;
            labelParola.Text = "Parola";
            labelParola.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCont
            // 
            labelCont.ForeColor = System.Drawing.SystemColors.Info;
            labelCont.Location = new System.Drawing.Point(22, 72);
            labelCont.Name = "labelCont";
            labelCont.Size = new System.Drawing.Size(48, 16);
            labelCont.TabIndex = 2;
            labelCont.Text = "User";
            labelCont.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxParola
            // 
            textBoxParola.ForeColor = Color.Red;
            textBoxParola.Location = new System.Drawing.Point(78, 96);
            textBoxParola.Name = "textBoxParola";
            textBoxParola.TabIndex = 6;
            textBoxParola.Text = "";
            // 
            // textBoxCont
            // 
            textBoxCont.ForeColor = Color.Red;
            textBoxCont.Location = new System.Drawing.Point(78, 72);
            textBoxCont.Name = "textBoxCont";
            textBoxCont.TabIndex = 5;
            textBoxCont.Text = "";
            // 
            // buttonConectare
            // 
            buttonConectare.BackColor = Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(196)))), ((int)(((byte)(222)))));
            buttonConectare.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            buttonConectare.ForeColor = System.Drawing.SystemColors.Info;
            buttonConectare.Location = new System.Drawing.Point(21, 144);
            buttonConectare.Name = "buttonConectare";
            buttonConectare.TabIndex = 4;
            buttonConectare.Text = "&Upload";
            buttonConectare.Click += buttonConectare_Click;
            // 
            // buttonIesire
            // 
            buttonIesire.BackColor = Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(196)))), ((int)(((byte)(222)))));
            buttonIesire.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonIesire.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            buttonIesire.ForeColor = System.Drawing.SystemColors.Info;
            buttonIesire.Location = new System.Drawing.Point(117, 144);
            buttonIesire.Name = "buttonIesire";
            buttonIesire.TabIndex = 5;
            buttonIesire.Text = "&Exit";
            buttonIesire.Click += buttonIesire_Click;
            // 
            // label1
            // 
            label1.ForeColor = System.Drawing.SystemColors.Info;
            label1.Location = new System.Drawing.Point(16, 176);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(184, 56);
            label1.TabIndex = 6;
            label1.Text = "Press upload button if you want to send data in your database.";
            // 
            // FormAutentificare
            // 
            AcceptButton = buttonConectare;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            BackColor = Color.DeepSkyBlue;
            CancelButton = buttonIesire;
            ClientSize = new System.Drawing.Size(212, 234);
            ControlBox = false;
            Controls.Add(label1);
            Controls.Add(buttonIesire);
            Controls.Add(buttonConectare);
            Controls.Add(groupBoxAutentificare);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            Name = "FormAutentificare";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Load";
            groupBoxAutentificare.ResumeLayout(false);
            ResumeLayout(false);
        }
	[STAThread]
	
	static void Main() {
		Application.Run(new FormAutentificare());		
	}
	
	
	private void buttonIesire_Click(object sender, System.EventArgs e){
		Application.Exit();
	}
	
	/// <summary>
	/// Any exception from building or opening the connection becomes false, so the caller cannot
	/// tell a bad password from an unreachable server.
	/// </summary>
	private bool Autentificare(string server, string baza, string cont, string parola) {
		try{
			MySQLConnectionString yourConnectionString = new MySQLConnectionString(server, baza, cont, parola);
			conexiune = new MySQLConnection(yourConnectionString.AsString);
			conexiune.Open();
			return true;
		 }
		 catch(Exception){
		 	return false;
		 }
	} 
	
	private void buttonConectare_Click(object sender, System.EventArgs e){
		if( (textBoxServer.Text.Length>0)&&(textBoxBaza.Text.Length>0)&&(textBoxCont.Text.Length>0)&&(textBoxParola.Text.Length>0)){
				if(Autentificare(textBoxServer.Text,textBoxBaza.Text, textBoxCont.Text,textBoxParola.Text)){
				}
				else{
					MessageBox.Show("Wrong autentification dates.","Eroare",MessageBoxButtons.OK,MessageBoxIcon.Stop);				
					// The check runs before the increment. pas goes 0 to 1, then 1 to 2, and the
					// third failure finds 2>1 and exits.
					if(pas>1)
						Application.Exit();	
					else{
						pas++;
						// Only the user and password are cleared. The server and database entries
						// stay for the retry.
						textBoxCont.Text="";
						textBoxParola.Text="";
						textBoxServer.Focus();
					}								
				}
		}
		else	
			MessageBox.Show("Some fields is not completed.","Eroare",MessageBoxButtons.OK,MessageBoxIcon.Stop);
	}
}
}

/*
 * Event handlers for the geofpuncte form that link a Shockwave Flash map control to a list of
 * named points kept in the tab-separated clienti.txt. The form sends values to the movie through
 * SetVariable, always writing the data variable before the "gata" flag variable. The movie calls
 * back through FSCommand to report cursor coordinates, a zone change, a request for the point
 * layer, or a point to edit. Saving validates the editor fields, appends a 21-column row to
 * listView1 and rewrites clienti.txt from every row. The map name in the oras field and the XML
 * fields are shared between handlers.
 */
using System;
using System.Windows.Forms;

namespace SELNODEX{
 public partial class geofpuncte : System.Windows.Forms.Form{
    /// <summary>
    /// Closes the form; nothing is saved here.
    /// </summary>
    private void button5_Click(object sender, System.EventArgs e) {
      Close();
	}
 
	/// <summary>
	/// Makes the typed or chosen map current. It stores the map in oras, which later filters points
	/// in the "cerere" request and in view_Click.
	/// </summary>
	private void load_Click(object sender, System.EventArgs e) {
    if(this.cbx_harta.Text.Length<1){
    MessageBox.Show("You have no map selected");
    return;
    }
    oras=this.cbx_harta.Text;
    this.label11.Text=oras;
    // The map name goes to _root.textul before _root.naharta is set to "gata", so the name is
    // already in place when the flag changes.
    this.axShockwaveFlash1.SetVariable("_root.textul",this.cbx_harta.Text);
    this.axShockwaveFlash1.SetVariable("_root.naharta","gata");
	}
	
	/// <summary>
	/// Dispatches FSCommand calls from the Flash movie by command name. Any exception from the
	/// cases is caught by the outer catch and shown in full.
	/// </summary>
	private void axShockwaveFlash1_FSCommand(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent e){
  try{
  string[] x;
  switch (e.command){
  case "coordonate":
  // Arguments come as "x~y~scale". The scale is kept in the zzz field, and each coordinate is
  // multiplied by 25600/scale and rounded. For example, "100~50~12800" gives a factor of 2, so x
  // shows 200 and y shows 100.
  x=e.args.Split(System.Convert.ToChar("~"));
  zzz=Double.Parse(x[2]);
  this.x.Text=Math.Round(Double.Parse(x[0])*(25600/zzz),0).ToString();
  this.y.Text=Math.Round(Double.Parse(x[1])*(25600/zzz),0).ToString();
  break;
  // Only the combo box and label change here; oras keeps the map set by load_Click.
  case "newzone":
  this.cbx_harta.Text=e.args;
  this.label11.Text=e.args;
  break;
  // Builds the point layer for the movie as XML from clienti.txt, keeping only rows whose type is
  // checked in lst_tip.
  case "cerere":{
  string vrea=";";
  for (int i=0;i<this.lst_tip.Items.Count;i++) if (this.lst_tip.Items[i].Checked) vrea=vrea+this.lst_tip.Items[i].SubItems[0].Text+";";
  xmldoc=new System.Xml.XmlDocument();
  xmlnode=xmldoc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
  xmldoc.AppendChild(xmlnode);
  date=xmldoc.CreateElement("","Data","");
  xmldoc.AppendChild(date);
  firme=xmldoc.CreateElement("","Firme","");
  date.AppendChild(firme);

  // Path is built from the process's current directory, not the executable's folder.
  System.IO.StreamReader fl=System.IO.File.OpenText (System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"clienti.txt"); //deschide fisierul
  string line=null;
  int nrlinii=0;
  while ((line=fl.ReadLine())!=null){ //pana ajunge la sfarsit
  nrlinii++;
  // Expected columns: 0 name, 1 map, 2 "county#address", 3 x, 4 y, 5 distance, 6 time, 7 details,
  // 8 type, 9 lat, 10 lon, 11 to 20 properties P1 to P10.
  string[] chestii=line.Split(System.Convert.ToChar("\t")); //sparge line pe taburi

  // A short row only raises a message and processing goes on with that row. Indexing past its end
  // throws, which the outer catch reports.
  if (chestii.Length<21){
  MessageBox.Show("Linia "+nrlinii.ToString()+" din fisierul clienti.txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
	}

  bool continuu=false;

  string x1="";
  string y1="";

  // For points on the current map, the position is recomputed from latitude and longitude and kept
  // only inside the ±76800 square.
  if(chestii[1]==this.oras){ //daca pct este de pe harta curenta
  try{double[] coordliniar=xy_from_latlon(this.oras,Double.Parse(chestii[9]),Double.Parse(chestii[10]));
  if((coordliniar[0]>=-76800 && coordliniar[0]<=76800)&& (coordliniar[1]>=-76800 && coordliniar[1]<=76800)){
  x1=Math.Round(coordliniar[0]).ToString();
  y1=Math.Round(coordliniar[1]).ToString();
  continuu=true;
  }
  }
  catch{
  x1=chestii[3];
  y1=chestii[4];
  continuu=true;
  }
  }
  else{
  // Points from other maps are included only when the property column 10+icapturat holds "1". For
  // example, icapturat 2 checks column 12, which is P2. A conversion error here is not caught
  // locally.
  if(chestii[10+this.icapturat]=="1"){
  double[] coordliniar=xy_from_latlon(this.oras,Double.Parse(chestii[9]),Double.Parse(chestii[10]));
  if((coordliniar[0]>=-76800 && coordliniar[0]<=76800)&& (coordliniar[1]>=-76800 && coordliniar[1]<=76800)){
  x1=Math.Round(coordliniar[0]).ToString();
  y1=Math.Round(coordliniar[1]).ToString();
  continuu=true;
  }}}
  if (continuu && vrea.IndexOf(";"+chestii[8]+";")>=0){

  // Element suffix defaults to "001" and is replaced by the second column of the first lst_tip row
  // whose name equals this row's type.
  string tipulpe="001";
  for (int i=0;i<this.lst_tip.Items.Count;i++){
  if(this.lst_tip.Items[i].SubItems[0].Text==chestii[8]){
  tipulpe=this.lst_tip.Items[i].SubItems[1].Text;
  break;
  }}


  // Each kept point becomes a FirmaNNN element under Data/Firme, with the child elements written
  // below in a fixed order.
  firm=xmldoc.CreateElement("","Firma"+tipulpe,"");
  firme.AppendChild(firm);
  
  elemente=xmldoc.CreateElement("","X","");
  xmltext=xmldoc.CreateTextNode(x1);
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);

  elemente=xmldoc.CreateElement("","Y","");
  xmltext=xmldoc.CreateTextNode(y1);
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);

  elemente=xmldoc.CreateElement("","Adresa","");
  // Address text is column 2 followed by the literal ";;4;".
  xmltext=xmldoc.CreateTextNode(chestii[2]+";;4;");
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);

  elemente=xmldoc.CreateElement("","Nume","");
  xmltext=xmldoc.CreateTextNode(chestii[0]);
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);

  elemente=xmldoc.CreateElement("","Tip","");
  xmltext=xmldoc.CreateTextNode("Sediu central");
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);

  elemente=xmldoc.CreateElement("","Telefon","");
  // Phone element combines columns 5 and 6 as "d=...;t=...". Tip, Id, Sigla and WWW get constant
  // text.
  xmltext=xmldoc.CreateTextNode("d="+chestii[5]+";t="+chestii[6]);
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);

  elemente=xmldoc.CreateElement("","Id","");
  xmltext=xmldoc.CreateTextNode("1");
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);

  elemente=xmldoc.CreateElement("","Sigla","");
  xmltext=xmldoc.CreateTextNode("1");
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);

  elemente=xmldoc.CreateElement("","WWW","");
  xmltext=xmldoc.CreateTextNode("ff");
  elemente.AppendChild(xmltext);
  firm.AppendChild(elemente);
  }
  }
  fl.Close();
  // The document is written to temp/noduri.xml under the current directory and replaces any
  // earlier file. The path and then the "gata" flag go to the movie.
  xmldoc.Save(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
  axShockwaveFlash1.SetVariable("_root.temp",System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"noduri.xml");
  axShockwaveFlash1.SetVariable("_root.varxml","gata");

  break;
  }
  case "altceva":
  break;
  // Arguments hold a point name. The first listView1 row with that name in column 0 is selected,
  // and an Edit_puncte dialog is filled from it.
  case "detalii":
  for(int i=0;i<this.listView1.Items.Count;i++){
  if(listView1.Items[i].SubItems[0].Text==e.args){
  listView1.Items[i].Selected=true;
  listView1.Focus();
  listView1.Items[i].EnsureVisible();
  try{
	Edit_puncte edp=new Edit_puncte(this);
	edp.nume.Text=listView1.SelectedItems[0].SubItems[0].Text;
	edp.label9.Text=listView1.SelectedItems[0].SubItems[1].Text;
		edp.x.Text=listView1.SelectedItems[0].SubItems[3].Text;
		edp.y.Text=listView1.SelectedItems[0].SubItems[4].Text;
		edp.distanta.Text=listView1.SelectedItems[0].SubItems[5].Text;
		edp.timp.Text=listView1.SelectedItems[0].SubItems[6].Text;
		edp.detalii.Text=listView1.SelectedItems[0].SubItems[7].Text;
		edp.plat=listView1.SelectedItems[0].SubItems[9].Text;
		edp.plon=listView1.SelectedItems[0].SubItems[10].Text;
		// Passes the row index so the dialog can refer back to this row of listView1.
		edp.indexul=listView1.SelectedIndices[0];
		for(int j=0;j<this.tippunct.Items.Count;j++) edp.tippunct.Items.Add(this.tippunct.Items[j].ToString());
		edp.tippunct.Text=listView1.SelectedItems[0].SubItems[8].Text;
			
			
    // Fills the county list from the first column of each judete.txt line. When the file is
    // missing, this form is closed, but the method continues.
    if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"judete.txt")){
    System.IO.StreamReader fl=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"judete.txt"); //deschide fisierul
    string line=null;
    while ((line=fl.ReadLine())!=null){ //pana ajunge la sfarsit
    string[] chestii=line.Split(System.Convert.ToChar("\t")); //sparge line pe taburi
    edp.judet.Items.Add(chestii[0]);
    }
    fl.Close();
    }
    else{
    MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
    Close();
    }


		// Column 2 is stored as "county#address" by save_Click. Without '#', the whole text is the
		// address and the county is blank.
		if(listView1.SelectedItems[0].SubItems[2].Text.IndexOf("#")>=0){
		    edp.adresa.Text=listView1.SelectedItems[0].SubItems[2].Text.Split(System.Convert.ToChar("#"))[1];
  		    edp.judet.Text=listView1.SelectedItems[0].SubItems[2].Text.Split(System.Convert.ToChar("#"))[0];
		}
		else{
  		    edp.adresa.Text=listView1.SelectedItems[0].SubItems[2].Text;
		    edp.judet.Text="";
		    }
		
  // Labels found in proprietati.txt set these property indexes. dispecerat records "a" once a
  // "cod" property is seen and "b" once a "supravegheat" property is seen, and becomes "ab" when
  // both are present in either order.
  string dispecerat="";
  int icod=0;
  int isupravegheat=0;
  int itelefon=0;
  int iperscon=0;
  int iparola=0;
  int icodalarma=0;


    if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"proprietati.txt")){
    System.IO.StreamReader fl=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"proprietati.txt"); //deschide fisierul
    string line=null;
    while ((line=fl.ReadLine())!=null){ //pana ajunge la sfarsit
    string[] chestii=line.Split(System.Convert.ToChar("\t")); //sparge line pe taburi
    // Lines need at least three tab-separated fields: key (P1 to P10), label and detail.
    if(chestii.Length<3) continue;
    switch(chestii[0]){
    case "P1":
    edp.label_p1.Text=chestii[1];
    edp.det_p1.Text=chestii[2];
    // A detail starting with "Stoc(" makes that property field read-only and resizes it to 274×20.
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p1.ReadOnly=true;
    edp.p1.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P2":
    edp.label_p2.Text=chestii[1];
    edp.det_p2.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p2.ReadOnly=true;
    edp.p2.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P3":
    edp.label_p3.Text=chestii[1];
    edp.det_p3.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p3.ReadOnly=true;
    edp.p3.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P4":
    edp.label_p4.Text=chestii[1];
    edp.det_p4.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p4.ReadOnly=true;
    edp.p4.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P5":
    edp.label_p5.Text=chestii[1];
    edp.det_p5.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p5.ReadOnly=true;
    edp.p5.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P6":
    edp.label_p6.Text=chestii[1];
    edp.det_p6.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p6.ReadOnly=true;
    edp.p6.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P7":
    edp.label_p7.Text=chestii[1];
    edp.det_p7.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p7.ReadOnly=true;
    edp.p7.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P8":
    edp.label_p8.Text=chestii[1];
    edp.det_p8.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p8.ReadOnly=true;
    edp.p8.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P9":
    edp.label_p9.Text=chestii[1];
    edp.det_p9.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p9.ReadOnly=true;
    edp.p9.Size=new System.Drawing.Size(274,20);
    }
    break;
    case "P10":
    edp.label_p10.Text=chestii[1];
    edp.det_p10.Text=chestii[2];
    if(chestii[2].IndexOf("Stoc(")==0){
    edp.p10.ReadOnly=true;
    edp.p10.Size=new System.Drawing.Size(274,20);
    }
    break;
    }		
    // The index is the number after the first character of the key, so "P3" gives 3. A key that
    // does not parse throws into the empty catch below, and the dialog is not shown.
    if (chestii[1].ToLower()=="cod"){
    icod=Int32.Parse(chestii[0].Substring(1));
	  if(dispecerat==""){
	  dispecerat="a";
	  }
	  else{
	  if(dispecerat=="b"){
	  dispecerat="ab";
	  }
	  }
    }
    else if(chestii[1].ToLower()=="supravegheat"){
    isupravegheat=Int32.Parse(chestii[0].Substring(1));
	  if(dispecerat==""){
	  dispecerat="b";
	  }
    else{
	  if(dispecerat=="a"){
	  dispecerat="ab";
	  }
    }
    }
    else if(chestii[1].ToLower()=="telefon"){
    itelefon=Int32.Parse(chestii[0].Substring(1));
    }
    else if(chestii[1].ToLower()=="contact"){
    iperscon=Int32.Parse(chestii[0].Substring(1));
    }
    else if(chestii[1].ToLower()=="parola"){
    iparola=Int32.Parse(chestii[0].Substring(1));
    }
    else if(chestii[1].ToLower()=="codalarma"){
    icodalarma=Int32.Parse(chestii[0].Substring(1));
    }
    }
    fl.Close();
    }
    else{
    MessageBox.Show("The proprietati.txt file was moved, removed or renamed unauthorised!");
    Close();
    }
	
		
		
		// Property Pn is read from column 10+n, so P1 comes from column 11 and P10 from column 20.
		edp.p1.Text=listView1.SelectedItems[0].SubItems[11].Text;
		edp.p2.Text=listView1.SelectedItems[0].SubItems[12].Text;
		edp.p3.Text=listView1.SelectedItems[0].SubItems[13].Text;
		edp.p4.Text=listView1.SelectedItems[0].SubItems[14].Text;
		edp.p5.Text=listView1.SelectedItems[0].SubItems[15].Text;
		edp.p6.Text=listView1.SelectedItems[0].SubItems[16].Text;
		edp.p7.Text=listView1.SelectedItems[0].SubItems[17].Text;
		edp.p8.Text=listView1.SelectedItems[0].SubItems[18].Text;
		edp.p9.Text=listView1.SelectedItems[0].SubItems[19].Text;
		edp.p10.Text=listView1.SelectedItems[0].SubItems[20].Text;
		
		// Previous values and all property indexes are passed only when both "cod" and
		// "supravegheat" properties exist. In that case dispecerat is set to 1 on the dialog.
		if(dispecerat=="ab"){
		edp.fost_cod=listView1.SelectedItems[0].SubItems[10+icod].Text;
		edp.fost_supravegheat=listView1.SelectedItems[0].SubItems[10+isupravegheat].Text;
		edp.icod=icod;
		edp.isupravegheat=isupravegheat;
		edp.itelefon=itelefon;
		edp.iperscon=iperscon;
		edp.iparola=iparola;
		edp.icodalarma=icodalarma;
		edp.dispecerat=1;
		}
	
	
  edp.ShowDialog();
  }
  catch{}
  
  // Leaves the search loop after the first row whose name matches.
  break;
	  }
	  }
  break;
  default:
  // Unknown commands are shown by name; "altceva" is accepted and ignored.
  MessageBox.Show(e.command);
  break;
	  }
  
  }
  catch(Exception ea){
  MessageBox.Show(ea.ToString());
  }
  }

	/// <summary>
	/// Validates the editor fields one at a time and stops at the first failure with a message.
	/// Only when every check passes is the point added and the file rewritten.
	/// </summary>
	private void save_Click(object sender, System.EventArgs e) {
	if(this.label11.Text.Length<1){
	MessageBox.Show("No map selected");
	}
	else	
	if(this.nume.Text.Length<1){
	MessageBox.Show("The name field is empty");
	}
	else	
	if(this.nume.Text.IndexOf(System.Convert.ToChar("\t").ToString())>=0){
	MessageBox.Show("The name cannot contain tabs");
	}
	else	
	if(this.nume.Text.IndexOf(System.Convert.ToChar("\n").ToString())>=0){
	MessageBox.Show("The name cannot contain enter");
	}
	else	
	if(this.adresa.Text.Length<1){
	MessageBox.Show("The address field is empty");
	}
	else	
	if(this.adresa.Text.IndexOf(System.Convert.ToChar("\t").ToString())>=0){
	MessageBox.Show("The address field cannot contain tabs");
	}
	else	
	if(this.adresa.Text.IndexOf(System.Convert.ToChar("\n").ToString())>=0){
	MessageBox.Show("The address field cannot contain enter");
	}
	else	
	if(this.adresa.Text.IndexOf(System.Convert.ToChar("#").ToString())>=0){
	MessageBox.Show("The address field cannot contain #");
	}
	else
	if(this.distanta.Text.Length<1){
	MessageBox.Show("The distance field is empty");
	}
	else{
	// Distance and time must parse as Int32 and be greater than zero; for example, "0" or "-5" is
	// rejected.
	int distint=0;
	try{
	distint=Int32.Parse(this.distanta.Text);
	}
	catch{
	MessageBox.Show("The distance must be integer (in meters)!");
  		  return;
	}
	if(distint<=0){
    MessageBox.Show("The distance must be over zero!");
    return;
    }
	if(this.timp.Text.Length<1){
	MessageBox.Show("The time field is empty");
	}
	else{
	int timpint=0;
	try{
	timpint=Int32.Parse(this.timp.Text);
	}
	catch{
	MessageBox.Show("The time interval must be integer (in seconds)!");
	return;
	}
	if(timpint<=0){
    MessageBox.Show("The time interval must be over zero!");
    return;
    }
	if(this.tippunct.Text.Length<1){
	MessageBox.Show("You have no point type selected");
	}
	else
	if(this.detalii.Text.IndexOf(System.Convert.ToChar("\t").ToString())>=0){
	MessageBox.Show("The details cannot contain tabs");
	}
	else
	if(this.detalii.Text.IndexOf(System.Convert.ToChar("\n").ToString())>=0){
	MessageBox.Show("The details cannot contain enter");
	}
	else
	{
	  // Names must be unique across all maps, not only the current one.
	  for(int i=0;i<listView1.Items.Count;i++) //parcurg schema amplasamentelor
	  if(listView1.Items[i].SubItems[0].Text==nume.Text){ //daca deja exista
		MessageBox.Show("There is already a point with this name.\nSet another name and save again");
		return;
		}
	  // Latitude and longitude are computed from the x and y text for the map shown in label11,
	  // which is also the map written in column 1.
	  double[] coordudeg=latlon_from_xy(Double.Parse(x.Text),Double.Parse(y.Text),this.label11.Text);
	  // The new row has 21 columns, matching the reader's minimum; properties 11 to 20 start
	  // empty.
	  listView1.Items.Add(new ListViewItem(new string[]{this.nume.Text,this.label11.Text,this.judet.Text+"#"+this.adresa.Text,this.x.Text,this.y.Text,this.distanta.Text,this.timp.Text,this.detalii.Text,this.tippunct.Text,coordudeg[0].ToString(),coordudeg[1].ToString(),"","","","","","","","","",""}));
	  listView1.Refresh();
//clienti.txt
		System.IO.StreamWriter sw=System.IO.File.CreateText (System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"clienti.txt");
	  try{
		//scriu in fisier schema amplasamentelor
		for(int i=0; i<listView1.Items.Count; i++){ //parcurg lista de amplasamentele
		// The whole file is recreated from listView1, so every row's 21 columns are written
		// tab-joined in column order. Rows are lost from the file only if they are not in the
		// list.
		sw.WriteLine(listView1.Items[i].SubItems[0].Text+"\t"+listView1.Items[i].SubItems[1].Text+"\t"+listView1.Items[i].SubItems[2].Text+"\t"+listView1.Items[i].SubItems[3].Text+"\t"+listView1.Items[i].SubItems[4].Text+"\t"+listView1.Items[i].SubItems[5].Text+"\t"+listView1.Items[i].SubItems[6].Text+"\t"+listView1.Items[i].SubItems[7].Text+"\t"+listView1.Items[i].SubItems[8].Text+"\t"+listView1.Items[i].SubItems[9].Text+"\t"+listView1.Items[i].SubItems[10].Text+"\t"+listView1.Items[i].SubItems[11].Text+"\t"+listView1.Items[i].SubItems[12].Text+"\t"+listView1.Items[i].SubItems[13].Text+"\t"+listView1.Items[i].SubItems[14].Text+"\t"+listView1.Items[i].SubItems[15].Text+"\t"+listView1.Items[i].SubItems[16].Text+"\t"+listView1.Items[i].SubItems[17].Text+"\t"+listView1.Items[i].SubItems[18].Text+"\t"+listView1.Items[i].SubItems[19].Text+"\t"+listView1.Items[i].SubItems[20].Text); //scriu in fisier				
		sw.Flush();
		}
		}
		finally{
		// Dispose in finally closes the writer even if a write throws.
		if (sw!=null) sw.Dispose();
		}
	  MessageBox.Show("The date was successfully saved");
	}
	}
	}
	}

	/// <summary>
	/// Opens the delpuncte dialog with copies of the point types and map names, preselecting the
	/// first entry of each list when it is not empty.
	/// </summary>
	private void button4_Click(object sender, System.EventArgs e) {
    delpuncte dp=new delpuncte(this);
    dp.tipuri.Items.Clear();
    dp.harti.Items.Clear();
    for(int i=0;i<this.tippunct.Items.Count;i++) dp.tipuri.Items.Add(this.tippunct.Items[i].ToString());
    for(int i=0;i<this.cbx_harta.Items.Count;i++) dp.harti.Items.Add(this.cbx_harta.Items[i].ToString());
    if(dp.tipuri.Items.Count>0) dp.tipuri.SelectedIndex=0;
	if(dp.harti.Items.Count>0) dp.harti.SelectedIndex=0;
	dp.ShowDialog();
	}
	/// <summary>
	/// Shows a selected point only if its map column equals oras. The point's fields are copied
	/// into the editor, and its "x;y" text is sent to _root.temp before the _root.afpunct flag.
	/// </summary>
	private void view_Click(object sender, System.EventArgs e) {
 	if(this.listView1.SelectedItems.Count<1){
	MessageBox.Show("You have no point selected to be visualised");
	}
	else if(this.listView1.Items[listView1.SelectedIndices[0]].SubItems[1].Text!=oras){
	MessageBox.Show("The point is not from selected map\nSelect the appropriate map to show it");
	}
	else{
    this.nume.Text=this.listView1.Items[listView1.SelectedIndices[0]].SubItems[0].Text;
    this.label11.Text=this.listView1.Items[listView1.SelectedIndices[0]].SubItems[1].Text;
			if(listView1.SelectedItems[0].SubItems[2].Text.IndexOf("#")>=0){
		    this.adresa.Text=listView1.SelectedItems[0].SubItems[2].Text.Split(System.Convert.ToChar("#"))[1];
  		    this.judet.Text=listView1.SelectedItems[0].SubItems[2].Text.Split(System.Convert.ToChar("#"))[0];
		}
		else{
  		    this.adresa.Text=listView1.SelectedItems[0].SubItems[2].Text;
		    this.judet.Text="";
		    }
    
    
    this.x.Text=this.listView1.Items[listView1.SelectedIndices[0]].SubItems[3].Text;
    this.y.Text=this.listView1.Items[listView1.SelectedIndices[0]].SubItems[4].Text;
    this.distanta.Text=this.listView1.Items[listView1.SelectedIndices[0]].SubItems[5].Text;
    this.timp.Text=this.listView1.Items[listView1.SelectedIndices[0]].SubItems[6].Text;
    this.detalii.Text=this.listView1.Items[listView1.SelectedIndices[0]].SubItems[7].Text;
    this.tippunct.Text=this.listView1.Items[listView1.SelectedIndices[0]].SubItems[8].Text;
    this.axShockwaveFlash1.SetVariable("_root.temp",this.x.Text+";"+this.y.Text);
    this.axShockwaveFlash1.SetVariable("_root.afpunct","gata");
	}
	}
	/// <summary>
	/// Shows the icon for the chosen type. The first lst_tip row with that name gives the file name
	/// image/GIF/&lt;code&gt;.gif, which is stretched to 40×40.
	/// </summary>
	private void tippunct_SelectedIndexChanged(object sender, System.EventArgs e) {
    if(this.tippunct.Text.Length>0){
    for(int i=0;i<this.lst_tip.Items.Count;i++){
    if(this.lst_tip.Items[i].SubItems[0].Text==this.tippunct.Text){
	  this.photo.Image=System.Drawing.Image.FromFile (System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"image"+System.IO.Path.DirectorySeparatorChar+"GIF"+System.IO.Path.DirectorySeparatorChar+this.lst_tip.Items[i].SubItems[1].Text+".gif");
	  this.photo.Size=new System.Drawing.Size(40,40);
	  this.photo.SizeMode=System.Windows.Forms.PictureBoxSizeMode.StretchImage;
    break;
	}
	}
	}
	}
	private void trackBar1_Scroll(object sender, System.EventArgs e) {
    // Track bar value maps linearly to opacity; for example, 75 gives 0.75.
    this.Opacity=trackBar1.Value/100.0;
    this.Refresh();
	}
	private void button1_Click(object sender, System.EventArgs e) {
	}
  /// <summary>
  /// Opens the Tipuri_puncte dialog listing the name and code pairs from image/puncte_definite.txt.
  /// Lines with fewer than two fields are skipped.
  /// </summary>
  private void xpButton1_Click(object sender, System.EventArgs e) {
  Tipuri_puncte tp=new Tipuri_puncte(this);

      if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"image"+System.IO.Path.DirectorySeparatorChar+"puncte_definite.txt")){
    System.IO.StreamReader fl=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"image"+System.IO.Path.DirectorySeparatorChar+"puncte_definite.txt"); //deschide fisierul
    string line=null;
    while ((line=fl.ReadLine())!=null){ //pana ajunge la sfarsit
    string[] chestii=line.Split(System.Convert.ToChar("\t")); //sparge line pe taburi
    if(chestii.Length<2) continue;
    tp.puncteexistente.Items.Add(new System.Windows.Forms.ListViewItem(new string[]{chestii[0],chestii[1]}));
    }
    fl.Close();
    }

	else{
    MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
    Close();
	}
	
	
  tp.ShowDialog();
  }
  //PROPRIETATI
  
  private void xpButton2_Click(object sender, System.EventArgs e) {
    proprietati prop=new proprietati(this);
    
    
    if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"proprietati.txt")){
    System.IO.StreamReader fl=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+""+System.IO.Path.DirectorySeparatorChar+"proprietati.txt"); //deschide fisierul
    string line=null;
    while ((line=fl.ReadLine())!=null){ //pana ajunge la sfarsit
    string[] chestii=line.Split(System.Convert.ToChar("\t")); //sparge line pe taburi
    if(chestii.Length<3) continue;
    prop.props.Items.Add(new System.Windows.Forms.ListViewItem(new string[]{chestii[0],chestii[1],chestii[2]}));
    }
    fl.Close();
    }
	else{
    MessageBox.Show("The proprietati.txt file was moved, removed or renamed unauthorised!");
    Close();
	}
	
    prop.ShowDialog();
    }

}
}

/*
 * Drives the rules window of rules.exe through its controls against a local GPS server started for
 * each test. The constructor starts the server over a copied data folder, makes a fresh working
 * folder current, writes server.txt, then shows the form with the second server entry and user
 * "demo" chosen. Tests press buttons with Ui.Click, read every modal dialog's texts with
 * Ui.Modals, and check the car list rows and what the server logged to received.txt. Dispose
 * closes the form and stops the server.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// rules.exe against the stand-in GPS server.
public class RulesTests : IDisposable
{
    GpsServer.Server server;
    string data;
    rules.Form1 f;

    public RulesTests()
    {
        int port = Ui.Server(out server, out data);
        Ui.WorkDir();
        // Each line is a name, a tab and host:port. The file is written after WorkDir so it lands
        // in the new current directory, and before the form is built; index 1 picks the entry on
        // the server's port.
        File.WriteAllText("server.txt", "Altul\t127.0.0.1:1\nDemo\t127.0.0.1:" + port + "\n");
        f = new rules.Form1();
        f.Show();
        Ui.Get<ComboBox>(f, "server").SelectedIndex = 1;
        Ui.Get<TextBox>(f, "user").Text = "demo";
    }

    public void Dispose() { f.Close(); server.Stop(); }

    ListView Cars { get { return Ui.Get<ListView>(f, "useri"); } }

    string[] LogIn(string pass)
    {
        Ui.Get<TextBox>(f, "pass").Text = pass;
        // Element 0 is the first dialog's caption and texts joined by "|", and an empty array
        // means the login raised no dialog.
        return Ui.Modals(() => Ui.Click(f, "xpButton1")).ToArray();
    }

    /// <summary>
    /// Empty until the server writes received.txt, so a test can assert that nothing was sent yet.
    /// </summary>
    string Received { get { return File.Exists(Path.Combine(data, "received.txt")) ? File.ReadAllText(Path.Combine(data, "received.txt")) : ""; } }

    [Fact]
    public void LogInListsCarsWithOnlineState()
    {
        Assert.Contains("Nu ati introdus nici o parola", LogIn("")[0]);
        Assert.Contains("gresita", LogIn("gresit")[0]);
        // Both refused logins leave the list empty; only the accepted one fills it.
        Assert.Empty(Cars.Items);
        Assert.Empty(LogIn("demo"));
        Assert.Equal(3, Cars.Items.Count);
        Assert.Equal("B-01-ABC", Cars.Items[0].Text);
        Assert.Equal("Y", Cars.Items[0].SubItems[1].Text);
        Assert.Equal("N", Cars.Items[1].SubItems[1].Text);
        Ui.Get<TextBox>(f, "user").Text = "ana";
        // A second account whose password holds '#' and '+' must log in without a dialog.
        Assert.Empty(LogIn("p#1+2"));
        Assert.Equal(3, Cars.Items.Count);
    }

    [Fact]
    public void RulesAreCheckedThenSentForCheckedCars()
    {
        LogIn("demo");
        Ui.Get<CheckBox>(f, "ckb_AG").Checked = true;
        Ui.Get<NumericUpDown>(f, "nud_AG").Value = 7;
        // No row is checked yet, so sending is refused before the PIN and PUK checks below run.
        Assert.Contains("nici o masina", Ui.Modals(() => Ui.Click(f, "xpButton13"))[0]);
        Cars.Items[0].Checked = true;
        Cars.Items[2].Checked = true;
        Ui.Get<CheckBox>(f, "ckb_PIN").Checked = true;
        Ui.Get<TextBox>(f, "txt_PIN").Text = "12a4";
        Assert.Contains("Pozitia 3 din PIN nu este cifra!", Ui.Modals(() => Ui.Click(f, "xpButton13"))[0]);
        Ui.Get<TextBox>(f, "txt_PIN").Text = "123";
        Assert.Contains("PIN-ul trebuie sa aiba fix 4 cifre.", Ui.Modals(() => Ui.Click(f, "xpButton13"))[0]);
        Ui.Get<TextBox>(f, "txt_PIN").Text = "9876";
        Ui.Get<CheckBox>(f, "ckb_PUK").Checked = true;
        Ui.Get<TextBox>(f, "txt_PUK").Text = "1234567";
        Assert.Contains("PUK-ul trebuie sa aiba fix 8 cifre.", Ui.Modals(() => Ui.Click(f, "xpButton13"))[0]);
        Ui.Get<CheckBox>(f, "ckb_PUK").Checked = false;
        Ui.Get<CheckBox>(f, "ckb_UP").Checked = true;
        Ui.Get<TextBox>(f, "txt_userFTP").Text = "a;b";
        Assert.Contains("nu pot contine", Ui.Modals(() => Ui.Click(f, "xpButton13"))[0]);
        Ui.Get<CheckBox>(f, "ckb_UP").Checked = false;
        // Every refused attempt above must have left the server untouched.
        Assert.Equal("", Received);
        Assert.Contains("B-01-ABC", Ui.Modals(() => Ui.Click(f, "xpButton13"))[0]);
        // Checked rows 0 and 2 are sent comma-joined in list order.
        Assert.Contains("cars=B-01-ABC,CJ-03-DEF&pars=1,7,6,9876", Received);
        Ui.Click(f, "xpButton3");
        Assert.StartsWith("1,7,", Cars.Items[2].SubItems[2].Text);
    }

    [Fact]
    public void RestartRefreshAndParameters()
    {
        LogIn("demo");
        Assert.Contains("nici o masina", Ui.Modals(() => Ui.Click(f, "xpButton2"))[0]);
        Cars.Items[1].Checked = true;
        Assert.Contains("B-02-XYZ", Ui.Modals(() => Ui.Click(f, "xpButton2"))[0]);
        Assert.Contains("restart.php\tcars=B-02-XYZ", Received);
        Cars.Items.Clear();
        Ui.Click(f, "xpButton3");
        Assert.Equal(3, Cars.Items.Count);
        Cars.Items[1].Selected = true;
        // OnDoubleClick is protected, so reflection raises the double-click that shows the
        // selected row's parameters.
        string shown = Ui.Modals(() => Cars.GetType().GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Cars, new object[] { EventArgs.Empty }))[0];
        Assert.Contains("Achizitie GPS: 5 secunde", shown);
        Assert.Contains("PIN: 4321", shown);
    }

    [Fact]
    public void HelpButtonsShowTheirText()
    {
        Assert.Contains("PUK-ul cartelei", Ui.Modals(() => Ui.Click(f, "PUK"))[0]);
        Assert.Contains("intervalul la care sunt achizitionate", Ui.Modals(() => Ui.Click(f, "AGPS"))[0]);
    }
}

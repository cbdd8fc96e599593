/*
 * Drives load's login form: the fields are filled through reflection, and then the test clicks the
 * connect button. On success it checks the open connection's current database. On refusal it
 * checks the dialog texts the click raised. Login only fills the fields, so each test clicks,
 * checks and closes the form itself.
 */
using System.Windows.Forms;
using Xunit;

// load.exe's database login against the MariaDB that tests/db-setup.sh starts.
public class LoadTests
{
    static load.FormAutentificare Login(string server, string baza, string cont, string parola)
    {
        var f = new load.FormAutentificare();
        f.Show();
        Ui.Get<TextBox>(f, "textBoxServer").Text = server;
        Ui.Get<TextBox>(f, "textBoxBaza").Text = baza;
        Ui.Get<TextBox>(f, "textBoxCont").Text = cont;
        Ui.Get<TextBox>(f, "textBoxParola").Text = parola;
        return f;
    }

    [Fact]
    public void ConnectsWithGoodCredentials()
    {
        var f = Login("127.0.0.1", "selnodex", "selnodex", "selnodex");
        // Ui.Modals returns the texts of the dialogs the click raised, so an empty list means the
        // login went through without a message.
        Assert.Empty(Ui.Modals(() => Ui.Click(f, "buttonConectare")));
        // This is the form's own connection field, so the query runs on the session the button
        // opened and proves that it selected the requested database.
        var c = Ui.Get<MySQLDriverCS.MySQLConnection>(f, "conexiune");
        var r = new MySQLDriverCS.MySQLCommand("SELECT DATABASE()", c).ExecuteReaderEx();
        Assert.True(r.Read());
        Assert.Equal("selnodex", r.GetString(0));
        r.Close();
        c.Close();
        f.Close();
    }

    [Fact]
    public void EmptyFieldAndWrongCredentialsAreRefused()
    {
        var f = Login("127.0.0.1", "selnodex", "", "selnodex");
        Assert.Contains("Some fields is not completed.", Ui.Modals(() => Ui.Click(f, "buttonConectare"))[0]);
        Ui.Get<TextBox>(f, "textBoxCont").Text = "selnodex";
        Ui.Get<TextBox>(f, "textBoxParola").Text = "gresit";
        Assert.Contains("Wrong autentification dates.", Ui.Modals(() => Ui.Click(f, "buttonConectare"))[0]);
        // A refused login also clears both the account and password boxes.
        Assert.Equal("", Ui.Get<TextBox>(f, "textBoxCont").Text);
        Assert.Equal("", Ui.Get<TextBox>(f, "textBoxParola").Text);
        f.Close();
    }
}

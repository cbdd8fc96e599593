using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// S1: SELNODEX's main window starts for a user of the stand-in server.
public class MainWindowTests : IDisposable
{
    GpsServer.Server server;
    SELNODEX.Form1 f;

    public void Dispose() { if (f != null) { Ui.Get<System.Timers.Timer>(f, "RefreshTimerD").Stop(); f.Dispose(); } server.Stop(); }

    [Fact]
    public void StartWritesTheFirmAndCarListsAndOffersTheBackup()
    {
        string data;
        System.Collections.Generic.List<string> dialogs;
        f = Ui.Main(out server, out data, out dialogs, lastbackup: "2024-05-13");
        Assert.Equal("1\tDemoFirma", File.ReadAllText("firma.txt").Trim());
        Assert.Equal(new[] { "B-01-ABC", "B-02-XYZ", "CJ-03-DEF" }, File.ReadAllLines("masini.txt"));
        Assert.Contains("B-01-ABC", File.ReadAllText("masini_io.txt"));
        Assert.Contains(dialogs, d => d.Contains("Ultimul back-up este din 2024-05-13"));
        Assert.NotEmpty(Ui.Get<ListView>(f, "lst_tip").Items);
    }
}

/*
 * Tests SimpleLicense property lookup, Logger file output and the change reporting of
 * TeamShareUser.SetButtonStatus.
 */
using System.IO;
using Melsarex;
using Xunit;

public class MelsarexTests
{
    [Fact]
    public void SimpleLicenseReadsItsPropertiesAndNullForWhatIsMissing()
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, new[] { "OWNER=ACME Ltd", "MAXUSERS=8" });
        SimpleLicense license = new SimpleLicense(path);
        Assert.Equal("ACME Ltd", license.GetProperty("OWNER"));
        Assert.Equal("8", license.GetProperty("MAXUSERS"));
        // A missing key and a missing file both give null.
        Assert.Null(license.GetProperty("EXPIRES"));
        File.Delete(path);
        Assert.Null(new SimpleLicense(path).GetProperty("OWNER"));
    }

    [Fact]
    public void LoggerWritesToTheFileOnceItIsSet()
    {
        string path = Path.GetTempFileName();
        Logger.FileOut = path;
        Logger.Log("first line");
        // Opened with FileShare.ReadWrite so the read works even if the logger still holds the
        // file.
        using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
        {
            Assert.Contains("first line", reader.ReadToEnd());
        }
    }

    [Fact]
    public void SetButtonStatusReportsOnlyChangesWithinTheArray()
    {
        TeamShareUser user = new TeamShareUser();
        Assert.True(user.SetButtonStatus(1, TeamShareUser.ButtonStatus.DOWN));
        Assert.False(user.SetButtonStatus(1, TeamShareUser.ButtonStatus.DOWN));
        Assert.True(user.SetButtonStatus(1, TeamShareUser.ButtonStatus.UP));
        // Button 6 is expected to report no change rather than throw.
        Assert.False(user.SetButtonStatus(6, TeamShareUser.ButtonStatus.DOWN));
    }
}

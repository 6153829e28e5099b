using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The sessions share one TeamShareWrapper, and the windows one X display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class UI
{
    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }

    public static void Click(Control parent, string name)
    {
        Find<Button>(parent, name).PerformClick();
    }

    /// <summary>
    /// Pumps the windows' messages until the condition holds, for ten seconds at most.
    /// </summary>
    public static bool WaitFor(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return condition();
    }

    /// <summary>
    /// Acts on the dialog of type T once a modal loop shows it.
    /// </summary>
    public static void WhenShown<T>(Action<T> act) where T : Form
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 200;
        timer.Tick += delegate
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (form != null && form.Visible)
            {
                timer.Dispose();
                act(form);
            }
        };
        timer.Start();
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

/// <summary>
/// The stand-in server from stubs/, run as its own process, and the lines it prints.
/// </summary>
class Server : IDisposable
{
    public readonly int Port = UI.FreePort();
    private readonly Process process;
    private readonly List<string> lines = new List<string>();

    public Server(string password = "")
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "TeamPlayerServer.exe " + Port + " " + password);
        start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        process = Process.Start(start);
        process.OutputDataReceived += (sender, e) => { lock (lines) lines.Add(e.Data); };
        process.BeginOutputReadLine();
        Assert.True(Saw("listening"));
    }

    public bool Saw(string text)
    {
        return UI.WaitFor(() => { lock (lines) return lines.Any(line => line != null && line.Contains(text)); });
    }

    public void Dispose()
    {
        process.Kill();
    }
}

using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Management.Automation;
using Xunit;

// Runs the module's cmdlets by name in PowerShell, as a user types them, against stubs/adb.exe.
public class CmdletTests
{
    static readonly string Home = Directory.CreateTempSubdirectory("adb-stub").FullName;
    static readonly string Local = Directory.CreateTempSubdirectory("psadb-local").FullName;
    const string Dir = "/sdcard/Download/psadb-tests";

    static CmdletTests()
    {
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root);
        Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
        Environment.SetEnvironmentVariable("ADB_STUB_HOME", Home);
        if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
    }

    static object[] Run(string script)
    {
        using var ps = PowerShell.Create();
        var output = ps.AddScript($"Import-Module '{typeof(psadb.Use_ADB).Assembly.Location}'\n{script}").Invoke();
        if (ps.HadErrors) throw new Exception(string.Join("\n", ps.Streams.Error));
        // A cmdlet that writes a list writes it as one object: its items are what it returned.
        return output.Select(o => o?.BaseObject).SelectMany(o => o is IEnumerable e and not string and not IDictionary ? e.Cast<object>() : [o]).ToArray();
    }

    static string One(string script) => string.Join("\n", Run(script));

    static string Console(string script)
    {
        var writer = new StringWriter();
        var before = System.Console.Out;
        System.Console.SetOut(writer);
        try { Assert.Empty(Run(script)); }
        finally { System.Console.SetOut(before); }
        return writer.ToString();
    }

    static string[] State(string name) => File.Exists(Path.Combine(Home, name)) ? File.ReadAllLines(Path.Combine(Home, name)) : [];

    static void Clear(string name) => File.Delete(Path.Combine(Home, name));

    [Fact]
    public void UseADB()
    {
        Assert.StartsWith("Android Debug Bridge version", One("psadbex"));
        Assert.StartsWith("List of devices attached", One("Use-ADB devices"));
        Assert.Contains("emulator-5554\tdevice", Console("Use-ADB devices -Async"));
    }

    [Fact]
    public void StartAndStopServer()
    {
        Assert.Empty(Run("Stop-ADBServer"));
        Assert.EndsWith("daemon started successfully", One("Start-ADBServer"));
    }

    [Fact]
    public void DevicesConnectAndDisconnect()
    {
        var device = (CSADB.DevicesInfo)Run("adbdevices")[0];
        Assert.Equal(("emulator-5554", "device", "sdk_gphone64", "1"), (device.Serial, device.State, device.Model, device.TransportId));
        Assert.Equal("connected to 127.0.0.1:5555", One("Connect-ADBDevice 127.0.0.1"));
        Assert.Equal("connected to 127.0.0.1:5037", One("Connect-ADBDevice 127.0.0.1 5037"));
        Assert.Contains("127.0.0.1:5555", One("(Get-ADBDevices).Serial"));
        Assert.Equal("disconnected 127.0.0.1:5555", One("Disconnect-ADBDevice 127.0.0.1:5555"));
        Assert.Equal("emulator-5554\n127.0.0.1:5037", One("(Get-ADBDevices).Serial"));
        Assert.Equal("disconnected everything", One("Disconnect-ADBDevice"));
        Assert.Equal("reconnecting emulator-5554 [device]", One("Disconnect-ADBDevice -Reconnect"));
    }

    [Fact]
    public void TcpipAndUsb()
    {
        Assert.Equal("restarting in TCP mode port: 5555", One("adbtcpip"));
        Assert.Equal("restarting in USB mode", One("Reset-ADBUSB emulator-5554; [CSADB.Android]::Output"));
        Assert.Contains("'other' not found", One("Reset-ADBUSB other; [CSADB.Android]::Output"));
    }

    [Fact]
    public void InstallAndUninstall()
    {
        var apk = Path.Combine(Local, "com.example.tests.apk");
        File.WriteAllText(apk, "apk");
        Assert.Equal("Performing Streamed Install\nSuccess", One($"Install-ADBApk {apk}"));
        Assert.Contains("INSTALL_FAILED_ALREADY_EXISTS", One($"Install-ADBApk {apk} -Filter Failure"));
        Assert.Equal("Success", One($"Install-ADBApk {apk} Success -Replace -ToSdcard"));
        Assert.Contains("No such file", One("Install-ADBApk /nowhere/x.apk"));
        Assert.Contains("com.example.tests", Run("Get-ADBPackages"));
        Assert.Equal("Success", One("Uninstall-ADBApk com.example.tests"));
        Assert.DoesNotContain("com.example.tests", Run("Get-ADBPackages"));
        Assert.StartsWith("Failure", One("Uninstall-ADBApk com.example.tests"));
    }
}

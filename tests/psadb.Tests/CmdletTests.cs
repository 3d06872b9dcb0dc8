/*
 * Each helper call builds a new PowerShell instance that imports the module and runs script text.
 * Results come back as objects, console text, host files, or the per-command logs that the stub
 * leaves under ADB_STUB_HOME. The static constructor has to run before any script, because it puts
 * stubs ahead of PATH. Device paths such as Dir are also created and read directly on the local
 * disk, so the tests rely on the stub keeping device files at those same host paths.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Management.Automation;
using Xunit;

// Runs the module's cmdlets by name in PowerShell, as a user types them, against stubs/adb.exe.
public class CmdletTests
{
    /// <summary>
    /// Temp folder handed to the stub through ADB_STUB_HOME; State and Clear read and delete the
    /// per-command logs it holds, such as input, am, events and screenrecord.
    /// </summary>
    static readonly string Home = Directory.CreateTempSubdirectory("adb-stub").FullName;
    /// <summary>
    /// Local folder for the apk files that the install and package tests create.
    /// </summary>
    static readonly string Local = Directory.CreateTempSubdirectory("psadb-local").FullName;
    /// <summary>
    /// Device folder that the tests also use as a host path; the static constructor deletes it, so
    /// each run starts without leftovers.
    /// </summary>
    const string Dir = "/sdcard/Download/psadb-tests";

    static CmdletTests()
    {
        // Walks up from the test binaries' folder until one holds stubs. With no such ancestor,
        // GetDirectoryName eventually returns null and Path.Combine throws.
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root);
        // Prepends stubs using ':' as the separator, as in a Unix-style PATH, so the "adb.exe ..."
        // that Global.Run starts resolves to the stub before any real adb.
        Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
        Environment.SetEnvironmentVariable("ADB_STUB_HOME", Home);
        if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
    }

    /// <summary>
    /// No session state carries between calls, since each one gets a fresh instance. Any error
    /// record becomes an exception with all error texts joined by newlines. Results are unwrapped
    /// from PSObject and flattened, but strings and dictionaries stay whole, so a Hashtable is one
    /// item.
    /// </summary>
    static object[] Run(string script)
    {
        using var ps = PowerShell.Create();
        // Script text is pasted into the import script as is, so callers quote PowerShell
        // arguments themselves, as OutAndReadFile does by doubling single quotes.
        var output = ps.AddScript($"Import-Module '{typeof(psadb.Use_ADB).Assembly.Location}'\n{script}").Invoke();
        if (ps.HadErrors) throw new Exception(string.Join("\n", ps.Streams.Error));
        // A cmdlet that writes a list writes it as one object: its items are what it returned.
        return output.Select(o => o?.BaseObject).SelectMany(o => o is IEnumerable e and not string and not IDictionary ? e.Cast<object>() : [o]).ToArray();
    }

    /// <summary>
    /// Joins results with newlines, so multi-line adb output compares as one string and an empty
    /// result gives "".
    /// </summary>
    static string One(string script) => string.Join("\n", Run(script));

    /// <summary>
    /// Captures what GetADBAsync prints through Console.WriteLine by swapping Console.Out around
    /// the call. It asserts that the pipeline itself returned nothing, and it restores the writer
    /// even when the script or that assertion fails.
    /// </summary>
    static string Console(string script)
    {
        var writer = new StringWriter();
        var before = System.Console.Out;
        System.Console.SetOut(writer);
        try { Assert.Empty(Run(script)); }
        finally { System.Console.SetOut(before); }
        return writer.ToString();
    }

    /// <summary>
    /// Reads the stub's log for one command as lines, or gives an empty array when the stub has not
    /// written that log.
    /// </summary>
    static string[] State(string name) => File.Exists(Path.Combine(Home, name)) ? File.ReadAllLines(Path.Combine(Home, name)) : [];

    /// <summary>
    /// Deletes that log so a test sees only its own calls; File.Delete does nothing when the file
    /// is absent.
    /// </summary>
    static void Clear(string name) => File.Delete(Path.Combine(Home, name));

    [Fact]
    public void UseADB()
    {
        // With no arguments, psadbex must yield text starting with adb's version banner; with
        // -Async the device list goes to the console, so Console checks the tab-separated line
        // there.
        Assert.StartsWith("Android Debug Bridge version", One("psadbex"));
        Assert.StartsWith("List of devices attached", One("Use-ADB devices"));
        Assert.Contains("emulator-5554\tdevice", Console("Use-ADB devices -Async"));
    }

    [Fact]
    public void StartAndStopServer()
    {
        // Stopping the server returns nothing; starting must end with the daemon start message.
        Assert.Empty(Run("Stop-ADBServer"));
        Assert.EndsWith("daemon started successfully", One("Start-ADBServer"));
    }

    [Fact]
    public void DevicesConnectAndDisconnect()
    {
        // Get-ADBDevices parses the list into DevicesInfo; the tuple checks serial and state plus
        // the model and transport_id taken from the key:value fields.
        var device = (CSADB.DevicesInfo)Run("adbdevices")[0];
        Assert.Equal(("emulator-5554", "device", "sdk_gphone64", "1"), (device.Serial, device.State, device.Model, device.TransportId));
        // Without a port, Connect-ADBDevice connects on 5555. Connections persist in the stub
        // between PowerShell instances, as the later device lists show.
        Assert.Equal("connected to 127.0.0.1:5555", One("Connect-ADBDevice 127.0.0.1"));
        Assert.Equal("connected to 127.0.0.1:5037", One("Connect-ADBDevice 127.0.0.1 5037"));
        Assert.Contains("127.0.0.1:5555", One("(Get-ADBDevices).Serial"));
        // Disconnecting one serial leaves the emulator and the 5037 connection, in that order; a
        // bare disconnect then drops everything.
        Assert.Equal("disconnected 127.0.0.1:5555", One("Disconnect-ADBDevice 127.0.0.1:5555"));
        Assert.Equal("emulator-5554\n127.0.0.1:5037", One("(Get-ADBDevices).Serial"));
        Assert.Equal("disconnected everything", One("Disconnect-ADBDevice"));
        Assert.Equal("reconnecting emulator-5554 [device]", One("Disconnect-ADBDevice -Reconnect"));
    }

    [Fact]
    public void TcpipAndUsb()
    {
        Assert.Equal("restarting in TCP mode port: 5555", One("adbtcpip"));
        // Reset-ADBUSB returns nothing, so the adb text is read from Android.Output, which
        // GetADBRaw sets on every call with stderr included, as the 'not found' case shows.
        Assert.Equal("restarting in USB mode", One("Reset-ADBUSB emulator-5554; [CSADB.Android]::Output"));
        Assert.Contains("'other' not found", One("Reset-ADBUSB other; [CSADB.Android]::Output"));
    }

    [Fact]
    public void InstallAndUninstall()
    {
        // The apk only has to exist locally; the package listed later, com.example.tests, matches
        // its file name.
        var apk = Path.Combine(Local, "com.example.tests.apk");
        File.WriteAllText(apk, "apk");
        // A first install returns both lines; the second finds the package already installed, and
        // -Filter keeps only the lines matching Failure.
        Assert.Equal("Performing Streamed Install\nSuccess", One($"Install-ADBApk {apk}"));
        Assert.Contains("INSTALL_FAILED_ALREADY_EXISTS", One($"Install-ADBApk {apk} -Filter Failure"));
        // -Replace and -ToSdcard add -r and -s, and the positional filter Success drops the
        // Performing line.
        Assert.Equal("Success", One($"Install-ADBApk {apk} Success -Replace -ToSdcard"));
        // A missing local file yields adb's error text as output rather than an error record,
        // which Run would otherwise throw on.
        Assert.Contains("No such file", One("Install-ADBApk /nowhere/x.apk"));
        Assert.Contains("com.example.tests", Run("Get-ADBPackages"));
        Assert.Equal("Success", One("Uninstall-ADBApk com.example.tests"));
        Assert.DoesNotContain("com.example.tests", Run("Get-ADBPackages"));
        // A second uninstall answers with a line starting with Failure and does not throw.
        Assert.StartsWith("Failure", One("Uninstall-ADBApk com.example.tests"));
    }

    [Fact]
    public void NewAndListItems()
    {
        // -PassThru returns the new entry from ls -ld: Name is cut from Path, the empty file has
        // length 0, and its mode starts with '-' for a regular file.
        var item = (CSADB.AndroidFileInfo)Assert.Single(Run($"adbmk {Dir}/new/a.txt -PassThru"));
        Assert.Equal(($"{Dir}/new/a.txt", "a.txt", 0L, '-'), (item.Path, item.Name, item.Length, item.Mode[0]));
        Run($"New-ADBItem {Dir}/new/sub -Directory");
        var items = Run($"adbls {Dir}/new").Cast<CSADB.AndroidFileInfo>();
        // A folder listing builds each Path from the folder plus the listed name, so the
        // subfolder's Path is Dir/new/sub; entries keep ls order.
        Assert.Equal(["a.txt", $"{Dir}/new/sub"], items.Select(i => i.Mode[0] == 'd' ? i.Path : i.Name));
        File.WriteAllText($"{Dir}/new/a.txt", "text");
        // Get-ADBItem's output binds through the pipeline to Read-ADBFile, which pulls the file
        // and reads back what was just written on the host.
        Assert.Equal("text", One($"Get-ADBItem {Dir}/new/a.txt | Read-ADBFile"));
    }

    [Fact]
    public void OutAndReadFile()
    {
        // Quotes, $HOME and a backslash must survive unchanged because the text is pushed as a
        // file instead of passing through the device shell; the non-ASCII letters check UTF-8.
        const string text = "Grüße \"quoted\" 'single' $HOME \\back";
        // Single quotes are doubled for the PowerShell literal. The first call writes two lines
        // and the append adds a third, each ending in '\n'.
        Run($"Out-ADBFile '{text.Replace("'", "''")}',zwei -Path {Dir}/out.txt; Out-ADBFile drei {Dir}/out.txt -Append");
        Assert.Equal(text + "\nzwei\ndrei\n", One($"adbcat {Dir}/out.txt"));
        // In UTF-16 LE, 'ü' is fc 00 and the '\n' that Send adds is 0a 00, the four bytes below;
        // Encoding.Unicode.GetBytes writes no BOM.
        Run($"Out-ADBFile ü {Dir}/out.txt -Encoding ([Text.Encoding]::Unicode)");
        Assert.Equal([0xfc, 0, 10, 0], File.ReadAllBytes($"{Dir}/out.txt"));
        Assert.Equal("ü\n", One($"Read-ADBFile {Dir}/out.txt ([Text.Encoding]::Unicode)"));
        // Piped strings bind as the lines, and without -Append the file is replaced.
        Assert.Equal("eins\nzwei\n", One($"'eins','zwei' | Out-ADBFile -Path {Dir}/out.txt; adbcat {Dir}/out.txt"));
    }

    [Fact]
    public void TestAndSplitPath()
    {
        // Creating a file path also creates its missing parent folder through mkdir -p.
        Run($"adbmk {Dir}/test/x.log");
        // Exists runs ls -d on the unquoted path, so a wildcard that the device shell expands to a
        // match returns True.
        Assert.Equal<object>([true, false, true], Run($"Test-ADBPath {Dir}/test/x.log; Test-ADBPath {Dir}/none; Test-ADBPath {Dir}/test/*.log"));
        // With no switch Split-ADBPath gives the leaf. For "/c.txt" the last slash is at index 0,
        // which is not above 0, so the parent is "/".
        Assert.Equal<object>(["c.txt", "c.txt", "/a/b", "/"], Run("Split-ADBPath /a/b/c.txt; Split-ADBPath /a/b/c.txt -Leaf; Split-ADBPath /a/b/c.txt -Parent; Split-ADBPath /c.txt -Parent"));
    }

    /// <summary>
    /// Makes Dir/name holding a.txt and an empty subfolder named to, plus a new local temp folder
    /// holding b.txt, and returns both paths.
    /// </summary>
    static (string, string) Files(string name)
    {
        // CreateDirectory makes both levels and returns the to folder, so Parent is Dir/name.
        var device = Directory.CreateDirectory($"{Dir}/{name}/to").Parent.FullName;
        var local = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText($"{device}/a.txt", "a");
        File.WriteAllText($"{local}/b.txt", "b");
        return (device, local);
    }

    [Fact]
    public void CopyItems()
    {
        var (device, local) = Files("copy");
        // Copies device to device, device to local with -ToLocal, and local to device with
        // -FromLocal; copying keeps every source, so all five files must exist.
        Run($"adbcopy {device}/a.txt {device}/to; Copy-ADBItem {device}/a.txt {local} -ToLocal; adbcopy {local}/b.txt {device}/to -FromLocal");
        Assert.All([$"{device}/a.txt", $"{device}/to/a.txt", $"{local}/a.txt", $"{local}/b.txt", $"{device}/to/b.txt"], f => Assert.True(File.Exists(f)));
    }

    [Fact]
    public void MoveItems()
    {
        var (device, local) = Files("move");
        // a.txt moves into to, then out to the local folder as c.txt, and b.txt moves onto the
        // device; afterwards local holds only c.txt and the device tree only to/b.txt.
        Run($"adbmove {device}/a.txt {device}/to; Move-ADBItem {device}/to/a.txt {local}/c.txt -ToLocal; adbmove {local}/b.txt {device}/to -FromLocal");
        Assert.Equal(["c.txt"], Directory.GetFiles(local).Select(Path.GetFileName));
        Assert.Equal(["to/b.txt"], Directory.GetFiles(device, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(device, f)));
        Assert.Equal("a", File.ReadAllText($"{local}/c.txt"));
    }

    [Fact]
    public void RenameAndRemoveItems()
    {
        var (device, _) = Files("rename");
        // After the rename in place and the removal of to, b.txt is the folder's only entry.
        Run($"adbrn {device}/a.txt b.txt; adbrm {device}/to");
        Assert.Equal(["b.txt"], Directory.GetFileSystemEntries(device).Select(Path.GetFileName));
    }

    [Fact]
    public void Properties()
    {
        // adbprop returns every property in one Hashtable, which Run keeps whole. The filter is a
        // regex, and the escaped dot here matches a single key.
        Assert.Equal("sdk_gphone64", ((Hashtable)Run("adbprop")[0])["ro.product.model"]);
        Assert.Equal(["ro.build.version.sdk"], ((Hashtable)Run(@"Get-ADBProperty 'version\.sdk'")[0]).Keys.Cast<string>());
    }

    [Fact]
    public void Nets()
    {
        // The filter runs against "name state address mac", so '^lo ' selects the loopback
        // entries, each address a NetInfo carrying the hardware address from its link line.
        var nets = Run("Get-ADBNets '^lo '").Cast<CSADB.NetInfo>().ToArray();
        Assert.All(nets, net => Assert.Equal("lo", net.Name));
        Assert.Contains(nets, net => net.Address == "127.0.0.1/8" && net.MAC == "00:00:00:00:00:00");
    }

    [Fact]
    public void Processes()
    {
        // Matches the user column, then this process's PID, and expects exactly one line, whose
        // PID and name belong to the current test process.
        var process = (CSADB.ProcessInfo)Assert.Single(Run($@"Get-ADBProcess '^\S+ +{Environment.ProcessId} '"));
        Assert.Equal((Environment.ProcessId, System.Diagnostics.Process.GetCurrentProcess().ProcessName), (process.PID, process.Name));
    }

    [Fact]
    public void ScreenCaptureAndRecord()
    {
        var local = Directory.CreateTempSubdirectory().FullName;
        // With only a local folder given, the capture arrives there as _screencap.png, and the
        // pull reports one file.
        Assert.Contains("1 file pulled", One($"Save-ADBScreenCapture {local}"));
        Run($"Save-ADBScreenRecoder {local}/r.mp4 5 -Size 720x1280");
        Assert.Equal(["_screencap.png", "r.mp4"], Directory.GetFiles(local).Select(Path.GetFileName).Order());
        // With no bit rate given, the logged screenrecord arguments leave --bit-rate out, but keep
        // the time limit and size before the remote path.
        Assert.Equal("--time-limit 5 --size 720x1280 /sdcard/Download/_screenrecord.mp4", State("screenrecord")[0]);
    }

    [Fact]
    public void Taps()
    {
        Clear("input");
        // Tap sleeps only between taps, so two taps with 300 ms add one pause of at least 300 ms;
        // -Pos then taps the Pos's X and Y once.
        var watch = System.Diagnostics.Stopwatch.StartNew();
        Run("adbtap 10 20 2 300; Send-ADBTap -Pos ([CSADB.Pos]@{X=5;Y=6})");
        Assert.True(watch.ElapsedMilliseconds >= 300);
        Assert.Equal(["tap 10 20", "tap 10 20", "tap 5 6"], State("input"));
    }

    [Fact]
    public void SwipesAndKeys()
    {
        Clear("input");
        // -Degree 90 with -Radius 100 must end 100 pixels down from 200,300. Key names become
        // their numeric Android codes, HOME 3 and ENTER 66, through the int cast in KeyEvent.
        Run("adbswipe 200 300 -Degree 90 -Radius 100; Send-ADBSwipe 1 2 3 4 -MilliSeconds 300; adbkeyev KEYCODE_HOME -LongPress; Send-ADBKeyEvent KEYCODE_ENTER");
        Assert.Equal(["swipe 200 300 200 400", "swipe 1 2 3 4 300", "keyevent --longpress 3", "keyevent 66"], State("input"));
    }

    /// <summary>
    /// Prefix of every sendevent line that CreatEvent builds for event1.
    /// </summary>
    const string E = "sendevent /dev/input/event1 ";

    [Fact]
    public void NewEvent()
    {
        // Expected order: tracking id 0 and touch down, then the first point's X, Y and sync, then
        // a pause of 0.05 s (50 over 1000), the second point, and the release with tracking id -1,
        // touch up and a final sync.
        Assert.Equal<object>([E + "3 57 0", E + "1 330 1", E + "3 53 500", E + "3 54 500", E + "0 0 0", "sleep 0.05",
            E + "3 53 600", E + "3 54 700", E + "0 0 0", E + "3 57 -1", E + "1 330 0", E + "0 0 0"], Run("New-ADBEvent '500,500->600,700' 50"));
        Run("New-ADBEvent '1,2' -ToBash");
        // -ToBash writes the same lines after a shebang to the default script, which is read here
        // as a host file.
        Assert.Equal(["#!/bin/sh", .. Run("New-ADBEvent '1,2'").Cast<string>()], File.ReadAllLines("/sdcard/Download/_event.sh"));
    }

    [Fact]
    public void SendAndGetEvents()
    {
        Clear("events");
        // One point makes eight events, and with no pause and a count of 2 the log holds those
        // eight lines twice.
        Run("adbsendev '7,8' 0 2");
        Assert.Equal([.. State("events").Take(8), .. State("events").Take(8)], State("events"));
        // Get-ADBEvent turns the logged events back into sendevent lines in decimal; the release's
        // 0xffffffff tracking id reads as -1 through the int cast, matching New-ADBEvent.
        Assert.Equal(One("New-ADBEvent '7,8'") + "\n" + One("New-ADBEvent '7,8'") + "\n", Console("Get-ADBEvent"));
        Clear("events");
        Run("New-ADBEvent '1,2' -ToBash; Send-ADBEvent -RunDefaultBash -Count 2");
        // Only the Y line of point 1,2 carries 54 2, so two matches mean the default script ran
        // twice.
        Assert.Equal(2, State("events").Count(e => e == "/dev/input/event1 3 54 2"));
        // -ToHex keeps the values hexadecimal, so the release's tracking id stays 0xffffffff, and
        // -CN appends the names from the Names table.
        Assert.Contains(E + "0x3 0x39 0xffffffff # EV_ABS ABS_MT_TRACKING_ID", Console("Get-ADBEvent -ToHex -CN"));
    }

    [Fact]
    public void Packages()
    {
        File.WriteAllText(Path.Combine(Local, "com.example.pkgs.apk"), "apk");
        Run($"Install-ADBApk {Local}/com.example.pkgs.apk");
        // -Filter is a regex on names; positional System restricts the list to system packages,
        // and All lists the installed package and the system one together.
        Assert.Equal(["com.example.pkgs"], Run("Get-ADBPackages -Filter pkgs"));
        Assert.Equal(["com.android.settings"], Run("Get-ADBPackages System settings"));
        Assert.Contains("com.android.settings", Run("Get-ADBPackages All"));
        Assert.Contains("com.example.pkgs", Run("Get-ADBPackages All"));
    }

    [Fact]
    public void StartAndStopActivity()
    {
        Clear("am");
        // -Restart 2 -Force -Wait produce the first logged am line; Start-ADBActivity with no
        // arguments and with -NowFocusActivity then both return the focused activity from dumpsys.
        Assert.Equal("Starting: Intent { cmp=com.example.app/.Main }", One("Start-ADBActivity com.example.app/.Main -Restart 2 -Force -Wait"));
        Assert.Equal(["com.example.app/.Main", "com.example.app/.Main"], Run("Start-ADBActivity; Start-ADBActivity -NowFocusActivity"));
        // Stop cuts the component at '/', so force-stop gets only the package.
        Run("Stop-ADBActivity com.example.app/.Main");
        Assert.Equal(["start -S -W -R 2 -n com.example.app/.Main", "force-stop com.example.app"], State("am"));
        // Once the app is stopped, the dumpsys regex finds no resumed activity and Groups[1].Value
        // is "".
        Assert.Equal("", One("Start-ADBActivity"));
    }

    [Fact]
    public void DumpAndResolveUI()
    {
        var local = Directory.CreateTempSubdirectory().FullName;
        // -Compress adds --compressed; with a local folder the dump is pulled there and nothing
        // reaches the pipeline.
        Assert.Empty(Run($"Get-ADBDumpsysXml {local} -Compress"));
        Assert.Equal(File.ReadAllText($"{local}/_uidump.xml"), File.ReadAllText("/sdcard/Download/_uidump.xml"));
        // Each node, in document order, becomes an AndroidUI, and attribute strings such as
        // clickable="true" become bools through Convert.ChangeType.
        var nodes = Run("adbui").Cast<CSADB.AndroidUI>().ToArray();
        Assert.Equal(["", "Sign in", "", "OK"], nodes.Select(n => n.Text));
        Assert.Equal(("User name", "[100,400][980,500]", true, false), (nodes[2].ContentDesc, nodes[2].Bounds, nodes[2].Clickable, nodes[2].Checked));
    }

    [Fact]
    public void FindUI()
    {
        var ok = (Hashtable)Run("Find-ADBUI OK")[0];
        // Pos is the centre of OK's bounds, each coordinate the mean of its two corner values.
        Assert.Equal((true, "OK", 540, 660), ((bool)ok["Found"], ok["Text"], ((CSADB.Pos)ok["Pos"]).X, ((CSADB.Pos)ok["Pos"]).Y));
        // 'User name' matches node 2's description, and bias 1 steps to the next node, OK; passing
        // the nodes in skips a new dump.
        Assert.Equal("OK", ((Hashtable)Run("Find-ADBUI 'User name' (Resolve-ADBUI) 1")[0])["Text"]);
        // With no match the table holds only Found, set to false.
        Assert.Equal(false, ((Hashtable)Run("Find-ADBUI nothing")[0])["Found"]);
        Clear("input");
        // The Pos from Find-ADBUI goes straight to Send-ADBTap, so the tap lands on the centre of
        // Sign in.
        Run("Send-ADBTap -Pos (Find-ADBUI 'Sign in').Pos");
        Assert.Equal(["tap 540 250"], State("input"));
    }
}

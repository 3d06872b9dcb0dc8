using CSADB;
using System.Management.Automation;

namespace psadb
{
    /// <summary>
    /// With no arguments the NowFocus set applies, so the cmdlet reports the focused activity
    /// rather than starting one.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Start, "ADBActivity"
        , DefaultParameterSetName = "NowFocus"
        )]
    public class Start_ADBActivity : PSCmdlet
    {
        [Parameter(ParameterSetName = "Start", Position = 0, Mandatory = true)]
        public string Package;
        [Parameter(ParameterSetName = "Start", Position = 1)]
        public Intent Intent = Intent.Component;
        [Parameter(ParameterSetName = "Start", Position = 2)]
        public int Sleep;
        [Parameter(ParameterSetName = "Start", Position = 3)]
        public int Restart;
        [Parameter(ParameterSetName = "Start", Position = 4)]
        public SwitchParameter Force { get; set; }
        [Parameter(ParameterSetName = "Start", Position = 5)]
        public SwitchParameter Wait { get; set; }
        [Parameter(ParameterSetName = "NowFocus", Position = 0)]
        public SwitchParameter NowFocusActivity { get; set; }
        protected override void ProcessRecord()
        {
            // Package is mandatory only in the Start set, so the NowFocus set, chosen with no
            // arguments or by the switch, is the one path that runs without a package.
            if (this.ParameterSetName == "NowFocus")
                WriteObject(ActivityManager.GetCurrentActivity());
            else
                WriteObject(ActivityManager.Start(Package, Intent, Sleep, Restart, Force, Wait));
        }
    }
}

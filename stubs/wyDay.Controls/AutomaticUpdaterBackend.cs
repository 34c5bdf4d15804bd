// Stand-in for wyDay's AutomaticUpdater (wyDay.Controls.AutomaticUpdaterBackend), which no package registry serves.
// There is no update server here: a check for updates ends in CheckingFailed, as a check that can't reach its server does.
using System;

namespace wyDay.Controls
{
    public enum UpdateType { Automatic }

    public enum UpdateStepOn { Nothing, UpdateReadyToInstall }

    public class SuccessArgs : EventArgs
    {
        public string Version { get; set; }
    }

    public class FailArgs : EventArgs
    {
        public string ErrorTitle { get; set; }
        public string ErrorMessage { get; set; }
    }

    public delegate void SuccessHandler(object sender, SuccessArgs e);

    public delegate void FailHandler(object sender, FailArgs e);

    public class AutomaticUpdaterBackend
    {
        public string GUID { get; set; }
        public UpdateType UpdateType { get; set; }
        public string ServiceName { get; set; }
        public bool ClosingForInstall { get; private set; }
        public UpdateStepOn UpdateStepOn { get; private set; }

        public event EventHandler ReadyToBeInstalled;
        public event SuccessHandler UpdateSuccessful;
        public event SuccessHandler UpToDate;
        public event FailHandler UpdateFailed;
        public event FailHandler CheckingFailed;
        public event FailHandler DownloadingOrExtractingFailed;

        public void Initialize()
        {
        }

        public void AppLoaded()
        {
        }

        public bool ForceCheckForUpdate()
        {
            // The real backend checks against its update server and reports later through these
            // events; this stub raises CheckingFailed at once, before returning false.
            if (CheckingFailed != null)
            {
                CheckingFailed(this, new FailArgs { ErrorTitle = "Update check failed", ErrorMessage = "No update server for " + ServiceName + " (" + GUID + ")." });
            }
            return false;
        }

        public void InstallNow()
        {
        }
    }
}

/*
 * Installs the Windows service to run as LocalSystem with automatic start, and starts it once
 * installation ends. Creating the installer also locks down the folder that holds the executing
 * assembly. Inherited and non-administrative access is removed, Administrators and SYSTEM get full
 * control, and Everyone gets read and execute. Permission errors are ignored so installation can
 * continue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;

namespace PayTimeAndroService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
            // Runs on construction, before any install step, and uses the directory of the running
            // assembly.
            SetRootDirectoryPermission(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
        }

        public static void SetRootDirectoryPermission(string DirectoryPath)
        {
            try
            {
                System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(DirectoryPath);
                System.Security.AccessControl.DirectorySecurity dSecurity = dInfo.GetAccessControl();
                // Blocks inheritance from the parent folder and drops inherited rules instead of
                // copying them in as explicit ones.
                dSecurity.SetAccessRuleProtection(true, false);

                foreach (System.Security.AccessControl.FileSystemAccessRule rule in dSecurity.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount)))
                {
                    string Name = rule.IdentityReference.Value;
                    // Names are matched by substring, so identities such as BUILTIN\Administrators
                    // or NT AUTHORITY\SYSTEM are kept; any other rule is removed, along with every
                    // rule for that identity.
                    if (!((Name.Contains("SYSTEM")) || Name.Contains("Administrators")))
                    {
                        dSecurity.RemoveAccessRule(rule);
                        dSecurity.PurgeAccessRules(rule.IdentityReference);
                    }
                    else if (rule.IsInherited)
                    {
                        // Even SYSTEM and Administrators rules are removed when inherited, because
                        // fresh explicit rules for them are added below.
                        dSecurity.RemoveAccessRule(rule);
                        dSecurity.PurgeAccessRules(rule.IdentityReference);
                    }

                }

                // Container and object inheritance make these rules apply to every subfolder and
                // file.
                dSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule("Administrators", System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow));
                dSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule("SYSTEM", System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow));
                dSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule("Everyone", System.Security.AccessControl.FileSystemRights.ReadAndExecute, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow));

                // Nothing changes on disk until the modified security is written back here.
                dInfo.SetAccessControl(dSecurity);
                dSecurity = null;
                dInfo = null;
            }
            catch (Exception) { }
        }

        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            using (ServiceController controller = new ServiceController(this.PayTimeAndroService.ServiceName))
            {
                // Starts the service by the name set in InitializeComponent; disposing the
                // controller afterwards does not stop the service.
                controller.Start();
            }
        }

        private void serviceProcessInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
        }
    }
}

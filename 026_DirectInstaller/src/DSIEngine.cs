/*
 * Gives the wizard's install engine its folder names for databases, hotfixes, migrations,
 * packages, reports and support files. SilentInstaller sets the same values for console installs.
 */
using Syrinex.Install;

namespace DirectInstaller
{
    public class DSIEngine : InstallEngine
    {
        protected override void SetConfiguration()
        {
            // Database location
            this.PathToDatabaseRoot = "Database";

            this.PathToHotfixFiles = "Hotfix";

            this.PathToMigrationFiles = "Migration";

            this.PathToPackages = "InstallPackages";

            // The report folders sit under the database root folder set above.
            this.PathToReportsRoot = @"Database\ReportingServices";
            this.PathToReportFiles = @"Database\ReportingServices\Reports";
            this.PathToSupportFiles = "SupportFiles";
        }
    }
}

// Sage.PL.JPK.Infrastructure: the JPK settings, the register of JPK files in the settings' folder, the client context.
using System.Collections.Generic;
using System.IO;
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Interface;

namespace Sage.PL.JPK.Infrastructure
{
    public class JpkSettingsService : IJpkSettingsService
    {
        public JpkSettingsService(string jpkDirectory)
        {
            JpkDirectory = jpkDirectory;
        }

        public string JpkDirectory { get; }
    }

    public class ClientContext
    {
    }

    public class AuthorizationDataProvider : IAuthorizationDataProvider
    {
    }

    // The JPK files of the settings' folder, one report each.
    public class JpkFileRepository : IJpkReportRepository
    {
        private readonly IJpkSettingsService settings;
        private readonly ClientContext context;

        public JpkFileRepository(IJpkSettingsService settings, ClientContext context)
        {
            this.settings = settings;
            this.context = context;
        }

        /// <summary>
        /// Returns an empty list instead of throwing when the settings' folder does not exist. Only
        /// files directly inside the folder are read. Each record gets just its name, full path and
        /// local creation time, with Id and the rest left at their defaults.
        /// </summary>
        public IList<JpkReportRecord> GetReports()
        {
            List<JpkReportRecord> reports = new List<JpkReportRecord>();
            if (!Directory.Exists(settings.JpkDirectory))
                return reports;
            // A pattern with a three-letter extension also matches longer extensions that begin
            // with it, such as .xmlx.
            string[] paths = Directory.GetFiles(settings.JpkDirectory, "*.xml");
            // Ordinal sorting keeps the order independent of file system and culture, so "B.xml"
            // sorts before "a.xml".
            System.Array.Sort(paths, System.StringComparer.Ordinal);
            foreach (string path in paths)
            {
                reports.Add(new JpkReportRecord
                {
                    FileName = Path.GetFileName(path),
                    FilePath = path,
                    CreatedDate = File.GetCreationTime(path)
                });
            }
            return reports;
        }
    }
}

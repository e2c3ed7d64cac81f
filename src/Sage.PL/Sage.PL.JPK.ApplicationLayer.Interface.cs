// Sage.PL.JPK.ApplicationLayer.Interface: the JPK services' interfaces.
using System.Collections.Generic;
using Sage.PL.JPK.ApplicationLayer.Domain;

namespace Sage.PL.JPK.ApplicationLayer.Interface
{
    /// <summary>
    /// JpkFileRepository implements this by reading report files from a folder.
    /// </summary>
    public interface IJpkReportRepository
    {
        /// <summary>
        /// JpkFileRepository returns an empty list, not null, when its folder does not exist.
        /// </summary>
        IList<JpkReportRecord> GetReports();
    }

    public interface IJpkParametersUIService
    {
        void HideParamsWindow();
    }

    public interface IJpkParametersAttendant
    {
    }

    public interface IJpkSubjectRepository
    {
    }

    public interface IJpkSettingsService
    {
        /// <summary>
        /// The folder that JpkFileRepository scans for *.xml files.
        /// </summary>
        string JpkDirectory { get; }
    }

    public interface IAuthorizationDataProvider
    {
    }

    public interface ICanExecuteService
    {
    }

    public interface IActivation
    {
    }
}

/*
 * Implements IJpkSubjectRepository by returning null, so callers get no subject data.
 */
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Interface;


namespace CLR_JpkSubjectService
{
	class JpkSubjectRepository : IJpkSubjectRepository
	{
		public virtual JpkSubjectData GetJpkSubjectData()
		{
			return null;
		}
	}
}

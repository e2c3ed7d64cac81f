/*
 * Resolves a display name for one known dictionary code; every other code, null included, yields
 * an empty string.
 */
using Sage.PL.Symfonia.Dictionaries.Interfaces;

namespace CLR_DictionaryService
{
	class DictionaryRepository : IDictionaryRepository
	{
		public virtual string GetDictionaryName(string dictionaryCode)
		{
            if (dictionaryCode == "atrybutyJPKV7")
                return "JPK_V7 Atrybuty dokumentu";

			return string.Empty;
		}
	}
}

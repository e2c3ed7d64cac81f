// Sage.PL.Symfonia.Dictionaries.Interfaces
namespace Sage.PL.Symfonia.Dictionaries.Interfaces
{
    public interface IDictionaryRepository
    {
        /// <summary>
        /// Looks up a name by dictionary code; the interface sets no rule for unknown codes.
        /// </summary>
        string GetDictionaryName(string dictionaryCode);
    }
}

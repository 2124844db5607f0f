using System.Threading.Tasks;

namespace Telbevex.MobileMAUI.Interfaces
{
    public interface ISaveFile
    {
	    #region Bestandsoperaties

	    /// <summary>
	    /// Bestanden opslaan in Android downloadmap
	    /// </summary>
	    Task<string> SaveFiles(string filename, byte[] bytes, bool open);

	    #endregion
    }
}

/*
 * Names four numbered contexts, 1 to 4; a default zero value matches no member.
 */
using Telbevex.Base.DADids;

namespace Telbevex.Base.DataResults.DAD
{
    #region Contexts

    public enum Contexts
    {
        Attributes = 1,
        Groups = 2,
        FoldersOnlyForView = 3,
        FoldersAndComponentsForView = 4,
    }

    #endregion //Contexts
}

/*
 * A FolderSLE that passes the image name rsle_FOLDUP to AssignImage when built.
 */
using Vulcan;
using static VulcanRTFuncs.Functions;
namespace solvoVia
{
    public class pbFolderSLE : FolderSLE
    {
        public pbFolderSLE() : base()
        {
            AssignImage("rsle_FOLDUP");
        }
    }
}

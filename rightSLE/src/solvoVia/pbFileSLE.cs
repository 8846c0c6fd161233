/*
 * A FileSLE that passes the image name rsle_FOLDUP to AssignImage when built.
 */
using Vulcan;
using static VulcanRTFuncs.Functions;
namespace solvoVia
{
    public class pbFileSLE : FileSLE
    {
        public pbFileSLE() : base()
        {
            AssignImage("rsle_FOLDUP");
        }
    }
}

// Stand-in for the eCLR runtime's types that src/fb_wrrec.cs uses; on the PLC the runtime provides them.
namespace System.Iec61131Lib
{
    public class FUNCTION_BLOCK : Attribute {}

    public class VAR_INPUT : Attribute
    {
        public VAR_INPUT(string type) {}
    }

    public class VAR_OUTPUT : Attribute
    {
        public VAR_OUTPUT(string type) {}
    }

    public class VAR_IN_OUT : Attribute
    {
        public VAR_IN_OUT(string type) {}
    }
}

namespace Eclr
{
    public class Native : Attribute {}

    public unsafe struct Any
    {
        public uint nLength;
        public nuint pRuntimeTypeHandle;
        public void* pValue;
    }

    public abstract class DcgNonGeneric
    {
        public abstract bool Prolog(object o);

        public abstract void Change(object o);

        public abstract void Epilog(object o);
    }
}

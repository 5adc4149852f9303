/*
 * Exposes a record-write function block that hands its inputs and the RECORD buffer to a native
 * helper and copies the helper's results back. Each __Process call fills the helper's fields, runs
 * its Process, then copies DONE, BUSY, ERROR, STATUS and LEN back out. The Prolog, Change and
 * Epilog hooks pass straight through to the helper.
 */
namespace RenbeTo;

using System;
using System.Iec61131Lib;
using Eclr;

[FUNCTION_BLOCK]
public class WRREC : DcgNonGeneric
{
    [VAR_INPUT("BOOL")] public bool REQ;
    [VAR_INPUT("DWORD")] public uint ID;
    [VAR_INPUT("INT")] public short INDEX;
    [VAR_INPUT("INT")] public short LEN;
    [VAR_OUTPUT("BOOL")] public bool DONE;
    [VAR_OUTPUT("BOOL")] public bool BUSY;
    [VAR_OUTPUT("BOOL")] public bool ERROR;
    [VAR_OUTPUT("DWORD")] public uint STATUS;
    [VAR_IN_OUT("ANY")] public Any RECORD;
        
    private C_WdRec CWrRec;
        
    public WRREC()
    {
        CWrRec = new C_WdRec();
        CWrRec.Done = false;
        CWrRec.Busy = false;
        CWrRec.Error = false;
        CWrRec.Status = 0;
        CWrRec.Len = 0;
    }

    public void __Init()
    {
    }

    public unsafe  void __Process()
    {
        CWrRec.Req = REQ; 
        CWrRec.Id = ID; 
        CWrRec.Index = INDEX; 
        CWrRec.Len = LEN; 
        // The byte length, type handle and data pointer of RECORD are passed on each call.
        CWrRec.RecordTypLen = RECORD.nLength; 
        CWrRec.RecordTypPtr = RECORD.pRuntimeTypeHandle; 
        CWrRec.pRecord = RECORD.pValue;
        
        CWrRec.Process();
        
        DONE = CWrRec.Done; 
        BUSY = CWrRec.Busy; 
        ERROR = CWrRec.Error; 
        STATUS = CWrRec.Status; 
        // LEN is overwritten with the clamped length Process actually used.
        LEN = CWrRec.Len;
    }

    public override bool Prolog(object o)
    {
        return CWrRec.Prolog(o);
    }

    public override void Change(object o)
    {
        CWrRec.Change(o);
    }

    public override void Epilog(object o)
    {
        CWrRec.Epilog(o);
    }
}

[Native]
public class C_WdRec
{
    public unsafe void *pRecord;
    public nuint RecordTypPtr;
    public uint RecordTypLen;

    public uint Id;
    public uint Status;

    public short Index;
    public short Len;

    public bool Req;
    public bool Done;
    public bool Busy;
    public bool Error;

    public C_WdRec() {}

    ~C_WdRec() {}
        
    public unsafe void Process()
    {
        // Cleared on every call, so a write's result is visible for one call only, and a write is
        // repeated on every call while Req stays true.
        Done = false;
        Error = false;
        if (Req)
        {
            // Example: with Len 20 and an 8-byte record, 8 bytes are written; a negative Len gives
            // an empty write.
            Len = (short)Math.Clamp(Len, 0, RecordTypLen);
            Status = Devices.Write(Id, Index, new ReadOnlySpan<byte>(pRecord, Len));
            // A zero status from Devices.Write counts as success, and any other value sets Error.
            Done = Status == 0;
            Error = !Done;
        }
    }

    public bool Prolog(object o)
    {
        return true;
    }

    public void Change(object o) {}

    public void Epilog(object o) {}
}

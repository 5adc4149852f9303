// The start: does the PLC's part, one cycle of WRREC with ID, INDEX and the record in hex from the command line.
using RenbeTo;

Devices.Records[(1, 2)] = new byte[4];
byte[] record = Convert.FromHexString(args[2]);
var wrrec = new WRREC();
wrrec.__Init();
wrrec.REQ = true;
wrrec.ID = uint.Parse(args[0]);
wrrec.INDEX = short.Parse(args[1]);
wrrec.LEN = (short)record.Length;
unsafe
{
    fixed (byte* p = record)
    {
        wrrec.RECORD.pValue = p;
        wrrec.RECORD.nLength = (uint)record.Length;
        wrrec.__Process();
    }
}
Console.WriteLine($"DONE {wrrec.DONE} BUSY {wrrec.BUSY} ERROR {wrrec.ERROR} STATUS {wrrec.STATUS:X8} LEN {wrrec.LEN}");
Console.WriteLine($"record 2 of device 1: {Convert.ToHexString(Devices.Records[(1, 2)])}");

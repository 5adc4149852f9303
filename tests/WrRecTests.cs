// Tests of WRREC, called as the runtime calls it.
namespace RenbeTo;

using Xunit;

/// <summary>
/// Runs WRREC for one cycle at a time against the shared static Devices.Records and checks its
/// outputs and the stored bytes; the write tests first reset record (1, 2) to four zero bytes.
/// </summary>
public class WrRecTests
{
    /// <summary>
    /// Pinning keeps RECORD.pValue valid only while __Process runs.
    /// </summary>
    private static unsafe WRREC Write(bool req, short index, short len, byte[] record)
    {
        var wrrec = new WRREC { REQ = req, ID = 1, INDEX = index, LEN = len };
        fixed (byte* p = record)
        {
            wrrec.RECORD.pValue = p;
            wrrec.RECORD.nLength = (uint)record.Length;
            wrrec.__Process();
        }
        return wrrec;
    }

    [Fact]
    public void WriteLandsInDevice()
    {
        Devices.Records[(1, 2)] = new byte[4];
        var wrrec = Write(true, 2, 4, [1, 2, 3, 4]);
        Assert.True(wrrec.DONE);
        Assert.Equal(0u, wrrec.STATUS);
        Assert.Equal([1, 2, 3, 4], Devices.Records[(1, 2)]);
    }

    [Fact]
    public void WriteRules()
    {
        Devices.Records[(1, 2)] = new byte[4];
        // Index 3 has no entry, so Devices.Write returns 0xDF80B000 and stores nothing.
        var wrrec = Write(true, 3, 2, [9, 9]);
        Assert.True(wrrec.ERROR);
        Assert.Equal(0xDF80B000, wrrec.STATUS);
        Assert.False(Devices.Records.ContainsKey((1, 3)));

        Assert.False(Write(false, 2, 2, [9, 9]).DONE);
        Assert.Equal(new byte[4], Devices.Records[(1, 2)]);

        // LEN 10 exceeds the 2-byte buffer; LEN comes back as 2 and the stored record holds only
        // those 2 bytes.
        Assert.Equal(2, Write(true, 2, 10, [5, 6]).LEN);
        Assert.Equal([5, 6], Devices.Records[(1, 2)]);
    }

    [Fact]
    public void DownloadChangeAccepted()
    {
        Assert.True(new WRREC().Prolog(new WRREC()));
    }
}

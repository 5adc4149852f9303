// Stand-in for the PROFINET IO devices: records by (device ID, index), written as a device answers.
namespace RenbeTo;

public static class Devices
{
    public static readonly Dictionary<(uint Id, short Index), byte[]> Records = new();

    public static uint Write(uint id, short index, ReadOnlySpan<byte> data)
    {
        if (!Records.ContainsKey((id, index)))
        {
            return 0xDF80B000; // invalid index
        }
        Records[(id, index)] = data.ToArray();
        return 0;
    }
}

// Stand-in for Unity.Mathematics: the scripts name math only in `using static`, and use
// quaternion.identity where a UnityEngine.Quaternion is wanted.
#pragma warning disable CS8981
namespace Unity.Mathematics
{
    public static class math
    {
    }

    public struct quaternion
    {
        public static readonly quaternion identity = new quaternion();

        public static implicit operator UnityEngine.Quaternion(quaternion q) => UnityEngine.Quaternion.identity;
    }
}

// Stand-in for the program's hidden text table, which is not part of this source. It returns a
// placeholder naming the entry, "[index]", so that ConvertMoney runs through to a result.
namespace ResourceHost
{
    public static class uv1hP7oE5vh83XMU0A
    {
        public static object k33mJOcmI(int index)
        {
            return "[" + index + "]";
        }
    }
}

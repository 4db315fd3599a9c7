// Stand-in for UnityEngine.Mathf: the one call the game makes.
namespace UnityEngine
{
    public static class Mathf
    {
        public static int Max(int a, int b)
        {
            return a > b ? a : b;
        }
    }
}

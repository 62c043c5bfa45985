/*
 * Maps a value to a whole count. Below 100000 it is value × 0.0005, truncated, so 50000 gives 25;
 * from 100000 on it is value × 0.000005, truncated, plus 49, the count for 99999.
 */
namespace Assets.External_Assets.Utils
{
    public class ChlievHelper
    {
        public ChlievHelper()
        {
        }

        public static int GetChiev(float findValue)
        {
            if (findValue < 100000)
            {
                return (int) (findValue * 0.0005f);
            }
            else
            {
                return (int) (findValue * 0.000005f) + GetChiev(99999);
            }
        }
    }
}

using System;

public class GameUtil
{
    public static int IntParse(string str)
    {
        int result = 0;
        int.TryParse(str, out result);
        return result;
    }
}

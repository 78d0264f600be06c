/*
 * Keeps one static list of strings that is shared by all code and open to change by any code.
 */
using System.Collections.Generic;

public class AssetsDict
{
    public static List<string> AssetsList = new List<string>( );
}

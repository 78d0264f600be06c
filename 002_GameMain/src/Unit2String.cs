using UnityEngine;
/// <summary>
/// The unset members run 0 to 8. Hundreds_of_quadrillion is 11, so 9 and 10 are unused and later
/// members continue from 12.
/// </summary>
public enum UnitType
{
    Default,   //不转
    Thousand,   //千
    Ten_thousand,  //万
    Hundred_million, //亿
    Hundred_billion,  //百亿
    Thousand_billion,  //千亿
    Trillion,  //万亿
    Hundred_trillion,  //百万亿
    Quadrillion,  //千万亿
    /// <summary>
    /// Str reads the numeric value, while StringToUnit picks names by position. From this member
    /// on, the position is two less than the value.
    /// </summary>
    Hundreds_of_quadrillion=11, //亿亿
    Thousand_of_quadrillion,   //千亿亿
    Tencent_of_quadrillion,   //万亿亿
    Hundred_billions_of_quadrillion,   //百亿亿
    Thousands_of_billions_of_quadrillion,    //千亿亿
    Trillion_square_of_quadrillion,    //万亿亿
    Hundred_trillion_square_of_quadrillion,    //百万亿亿
    Quadrillion_square_of_quadrillion,     //千万亿亿
    Quadrantillion,       //亿亿亿
    Thousand_Quadrantillion,  //千亿亿亿
    Tencent_Quadrantillion,   //万亿亿亿
    Hundred_billions_Quadrantillion,  //百亿亿亿
    Thousands_of_billions_Quadrantillion,     //千亿亿亿
    Trillion_Quadrantillion,   //万亿亿亿
    Hundred_trillion_Quadrantillion ,     //百万亿亿亿
    Quadrillion_Quadrantillion  ,      //千万亿亿亿
    Quintillion,  //亿亿亿亿
    Sextillion,  //亿亿亿亿亿
    Septillion,  //亿亿亿亿亿亿
    Octillion,  //亿亿亿亿亿亿亿
    Nonillion,  //亿亿亿亿亿亿亿亿
    Decillion,  //亿亿亿亿亿亿亿亿亿
    Undecillion,//亿亿亿亿亿亿亿亿亿亿
    Duodecillion,  //亿亿亿亿亿亿亿亿亿亿亿
    Tredecillion,  //亿亿亿亿亿亿亿亿亿亿亿亿
    Quattuordecillion  ,//亿亿亿亿亿亿亿亿亿亿亿亿亿
    Quindecillion ,//亿亿亿亿亿亿亿亿亿亿亿亿亿亿
    Sexdecillion  ,//亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿
    Septendecillion,//亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿
    Octodecillion,//亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿
    Novemdecillion ,//亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿
    Vigintillion,//亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿
    Unvigintillion,//亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿
    Duovigintillion,  //亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿
    Trevigintillion,//亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿亿
}
public class Unit2String
{
    /// <summary>
    /// 数值类型转换
    /// </summary>
    /// <param name="num"></param>
    /// <param name="type"></param>
    /// <returns></returns>
   public static string UnitToString(double num,UnitType type)
    {
        string numString = "";
        // Default truncates through an int cast, which cannot hold values outside the int range.
        // A value that ToString would write with an exponent is written in plain digits.
        if (type != UnitType.Default)
        {
            numString = Str(num.ToString().Contains("E") ? num.ToString("F0") : num.ToString(), type);
        }
        else
        {
            numString = ((int)(num)).ToString();
        }
        return numString;
    }
    /// <summary>
    /// 转换数字
    /// </summary>
    /// <param name="num"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    static string Str(string num, UnitType type)
    {
        string numString = "";
        // Expects num.ToString() to give plain digits with "." as the point. pos 0 stands for no
        // point.
        int pos = num.IndexOf(".");//获取小数位置
        if (pos == -1)
        {
            pos = 0;
        }
        int length = num.Length;//获取数字长度
        numString = num.Replace(".","");
        if (pos == 0)//数字是整数
        {
            // An enum's GetHashCode is its numeric value, used as the count of zeros; "7" with
            // Hundred_million (3) gives "7000".
            for (int i = 0; i < type.GetHashCode(); i++)
            {
                numString = numString + "0";
            }
        }
        else //数字是小数
        {
            // Decimal digits count against the zeros: "12.5" with 3 gives "125" plus two zeros,
            // "12500". Decimals beyond the value are dropped: "1.2345" with 2 gives "123".
            for (int i = 0; i < (type.GetHashCode()-(length- pos-1)); i++)
            {
                numString = numString + "0";
            }
            numString = numString.Substring(0, numString.Length - System.Math.Max(0, length - pos - 1 - type.GetHashCode()));
        }
        return numString;
    }
    /// <summary>
    /// 数值单位转换
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string StringToUnit(string num,bool Separator=false)
    {
        // Expects an unsigned digit string, since int.Parse below throws on any other last
        // character. Fewer than 4 digits come back unchanged.
        string result = "";
        int length = num.Length;//数值长度
        if (length < 4)
            return num;
        // z digits are cut from the right, always leaving 2 to 4. "12345" keeps "123" and gives
        // "12.3Thousand"; "1234567" keeps "12" and gives "1.2Ten_thousand".
        int a = num.Length % 3;
        int z = 0;
        //是否为单位大于千分以上
        if (length > 6)
        {
            if (a != 0)//不是三的倍数
            {
                //单位为千
                z = 2 + 3 * ((length / 3) - 1);
            }
            else //刚好为三的倍数向前一位
            {
                z = 2 + 3 * ((((length-1) / 3) - 1));
            }
        }
        else
        {
            z = 2;
        }
        result = num.Substring(0,length-z);//返回单位为千以上得数值切割
        // The point goes before the last kept digit, leaving one decimal digit with no rounding.
        result = result.Insert(result.Length-1,".");//切割后小数点的插入
        //移除小数点后最后一位数如果为0
        char[] s = result.ToCharArray();
        // A trailing ".0" is removed whole: "1.0" becomes "1".
        if (int.Parse(s[s.Length - 1].ToString()) == 0)
        { 
        result = result.Substring(0, result.Length - 2);
        }
        result = CalculatorUtil.RemoveZroe(result);//移除整数得0

        string qian = "";//前面得位数
        UnitType s_Unit = UnitType.Default;
        string[] UnitArr = System.Enum.GetNames(s_Unit.GetType());
        // Lengths 4 to 6 take name index 1. Longer ones take length/3, or one less for multiples
        // of 3, so lengths 7 to 9 give 2 and 10 to 12 give 3. Past the last name no unit is
        // appended.
        for (int i = 0; i < UnitArr.Length; i++)
        {
            if (length > 6)
            {
                if (a != 0)
                {
                    if (length / 3 == i)
                    {
                        qian = UnitArr[i];                                                                                                                                                                                                                                                                                                                                                 
                        break;
                    }
 
                }
                else
                {
                    if (length / 3-1 == i)
                    {
                        qian = UnitArr[i];
                        break;
                    }
                }
            }
            else if (length < 7)
            {
                qian = UnitArr[1];
                break;
            }
        }
        if (Separator)
        {
            // "|" splits number and unit, e.g. "12.3|Thousand".
            result = result + "|"+qian;
        }
        else
        {
            result = result + qian;
        }
        return result;
    }
    
    /// <summary>
    /// Case-sensitive match on member names; an unknown name gives Default.
    /// </summary>
    public static UnitType UType(string unit)
    {
        UnitType unitType=UnitType.Default;
        foreach (UnitType t in System.Enum.GetValues(typeof(UnitType)))
        {
            if (unit == t.ToString())
            {
                unitType = t;                     
                return unitType;
            }
        }
        return unitType;
    }
}

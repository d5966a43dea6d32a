/*
 * Turns a decimal amount into text assembled from looked-up fragments. ConvertSum formats the
 * value and splits it at the '.', then sends the whole part to ConvertUp and the fractional digits
 * to ConvertLower. ConvertUp cuts the whole part into groups of four digits from the right and
 * renders each group with ConvertSection. It then joins the groups with marker fragments and
 * rewrites fragment pairs in the joined text. ConvertSection picks a converter by group length.
 * All fragment text comes from LookupText, so the output depends on the resource table behind it.
 */
using System;

namespace TeltaBex
{
    public class ConvertMoney
    {
        public string ConvertSum(decimal _money)
        {
            string _nString = "";
            string[] arrNumber; //In order to judge the data structure:12,123123.23(s Split('.'))     

            // The format string is looked up, so the number of decimal places, and whether a '.'
            // appears at all, come from that resource; the split below handles both shapes.
            _nString = _money.ToString(LookupText(238));
            // The check runs after formatting, but it only uses the decimal value. Capping at
            // 999,999,999,999.99 keeps the whole part to at most 12 digits, which is all
            // ConvertUp's three branches handle.
            if (_money > 999999999999.99m)
            {
                return LookupText(250);
            }
            // With no '.', the formatted string is the whole integer part; otherwise index 0 is
            // the integer part and index 1 the fractional digits.
            arrNumber = _nString.Split(new char[] { '.' });
            if (arrNumber.Length == 1)
            {
                return ConvertUp(_nString);
            }
            else
            {
                return ConvertUp(arrNumber[0]) + ConvertLower(arrNumber[1]);
            }
        }

        private string ConvertUp(string o)
        {
            string s = "";
            string str = "";
            // Worked example: for 123456789, d is 9, so the groups are the last four digits 6789,
            // the middle four 2345, and the leading d - 8 = 1 digit, 1.
            int d = o.Length;
            if (d <= 4)
            {
                str = ConvertSection(o);
            }
            else if (d <= 8)
            {
                s = o.Substring(d - 4, 4);
                str = ConvertSection(s);
                s = o.Substring(0, d - 4);
                str = ConvertSection(s) + LookupText(298) + str;
                // Running Replace on the joined text also rewrites fragment pairs that straddle a
                // group boundary, which converting each group alone cannot catch.
                str = str.Replace(LookupText(304), LookupText(312));
            }
            else if (d <= 12)
            {
                s = o.Substring(d - 4, 4);
                str = ConvertSection(s);
                s = o.Substring(d - 8, 4);
                str = ConvertSection(s) + LookupText(298) + str;
                s = o.Substring(0, d - 8);
                str = ConvertSection(s) + LookupText(318) + str;
                // Each Replace works on the output of the one before it, so reordering these calls
                // can change the result.
                str = str.Replace(LookupText(324), LookupText(318));
                str = str.Replace(LookupText(332), LookupText(312));
                str = str.Replace(LookupText(304), LookupText(312));
                str = str.Replace(LookupText(304), LookupText(312));
            }
            //process          
            int d1 = str.Length;
            if (d1 >= 2)
            {
                string tail = str.Substring(d1 - 2, 2);
                if (tail == LookupText(340))
                {
                    str = str.Substring(0, d1 - 2) + LookupText(372);
                }
                else if (tail == LookupText(348))
                {
                    str = str.Substring(0, d1 - 2) + LookupText(378);
                }
                else if (tail == LookupText(356))
                {
                    str = str.Substring(0, d1 - 2) + LookupText(298);
                }
                else if (tail == LookupText(364))
                {
                    str = str.Substring(0, d1 - 2) + LookupText(318);
                }
            }
            return str;

        }
            /// <summary>
            /// 货币小数点后金额的中文数额
            /// </summary>
            /// <param name="o"></param>
            /// <returns></returns>
        private string ConvertLower(string o)
        {
            string s = LookupText(384);
            // A one-character fraction becomes a single digit. Otherwise only the first two
            // characters are read and any later ones are ignored, so "456" yields the text for 4
            // and 5. The input must have at least one character, or Substring throws.
            if (o.Length == 1)
            {
                s = ConvertDigit(o);
                return s;
            }

            string x = o.Substring(0, 1);
            s = s + ConvertDigit(x);
            x = o.Substring(1, 1);
            s = s + ConvertDigit(x);

            return s;
        }

 private string ConvertSection(string o)
 {
     string s = "";
     // Lengths outside 1 to 4 match no branch, so s stays empty and only the final Replace runs on
     // it.
     if (o.Length == 1)
     {
         s = ConvertDigit(o);

     }
     else if (o.Length == 2)
     {
         s = Convert2Digit(o);

     }
     else if (o.Length == 3)
     {
         s = ConvertIntThree(o);

     }
     else if (o.Length == 4)
     {
         s = ConvertIntFour(o);

     }
        
             // This Replace runs on every group's result, whichever converter produced it.
             s = s.Replace(LookupText(390), LookupText(398));
             return s;       
 }

      /// <summary>   
      ///  convert integer to Chinese    
      ///  for 4-digit integer    
      /// </summary>   
      /// <param name="o">int to handle</param>   
      /// <returns>handled string result</returns>  
private string ConvertIntFour(string o)
 {
      string a = o.Substring(0, 1);
      string b = o.Substring(1, 1);
      string c = o.Substring(2, 1);
      string d = o.Substring(3, 1);
      string x = "";
      // Each digit is followed by its place marker fragment, and the last digit has none; the
      // Replace calls below then collapse the fragment runs this concatenation leaves behind.
      x = x + ConvertDigit(a) + LookupText(378);
      x = x + ConvertDigit(b) + LookupText(372);
      x = x + ConvertDigit(c) + LookupText(398);
      x = x + ConvertDigit(d);
      x = x.Replace(LookupText(404), LookupText(312));
      x = x.Replace(LookupText(412), LookupText(312));
      x = x.Replace(LookupText(420), LookupText(312));
      x = x.Replace(LookupText(304), LookupText(312));
      x = x.Replace(LookupText(304), LookupText(312));
      x = x.Replace(LookupText(304), LookupText(312));
      // restZero is true when every digit after the first is '0', as in "3000". With a non-zero
      // first digit, every copy of the zero fragment is then stripped. "0000" keeps its fragments
      // because o[0] is '0'.
      bool restZero = true;
      if (o.Length > 1)
      {
          string rest = o.Substring(1);
          for (int i = 0; i < rest.Length; i++)
          {
              if (rest[i] != '0')
              {
                  restZero = false;
              }
          }
      }
      if (restZero && o[0] != '0')
      {
          x = x.Replace(LookupText(312), "");
      }
       return x;

 }     
      /// <summary>   
      ///  convert int to chinese    
      ///  for 3-digit integer   
      /// </summary>   
      /// <param name="o"></param>   
      /// <returns></returns>  
      private string ConvertIntThree(string o)
      {
        string  s = o.Substring(0, 1);
        string x = o.Substring(1, 1);
         string  y = o.Substring(2, 1);
         string z = "";
          z = z + ConvertDigit(s) + LookupText(372);
          z = z + ConvertDigit(x) + LookupText(398);
          z = z + ConvertDigit(y);
          // This check reads only o, not z, so it is unaffected by the Replace calls that follow.
          bool restZero = true;
          if (o.Length > 1)
          {
              string rest = o.Substring(1);
              for (int i = 0; i < rest.Length; i++)
              {
                  if (rest[i] != '0')
                  {
                      restZero = false;
                  }
              }
          }
          z = z.Replace(LookupText(412), LookupText(312));
          z = z.Replace(LookupText(420), LookupText(312));
          z = z.Replace(LookupText(304), LookupText(312));
          z = z.Replace(LookupText(304), LookupText(312));
          // For example, "500" strips the zero fragment, while "050" and "505" keep it.
          if (restZero && o[0] != '0')
          {
              z = z.Replace(LookupText(312), "");
          }
        return z;
      }   
      /// <summary>   
      ///  convert two-digit integer to chinese   
      ///  for a two-digit integer
      /// </summary>   
      /// <param name="str">string to handle</param>  
      /// <returns></returns> 
    public string Convert2Digit(string str)
      {
          string s = str.Substring(0, 1);
          string x = str.Substring(1, 1);
          // Builds tens digit, place marker and units digit, then applies two Replace passes.
          // Unlike the three- and four-digit converters, there is no stripping when the rest is
          // zero.
          return ("" + ConvertDigit(s) + LookupText(398) + ConvertDigit(x)).Replace(LookupText(420), LookupText(312)).Replace(LookupText(304), LookupText(312));
      }

    private string ConvertDigit(string o)
        {
        string s = "";
            // Only the single characters "0" to "9" match; any other input, including longer
            // strings, falls through and returns the empty string.
            switch (o)
            {
                case "0":
                    // The fragment for zero is the one most later Replace calls produce or remove.
                    s = LookupText(312);
                    break;
                case "1":
                    s = LookupText(488);
                    break;
                case "2":
                    s = LookupText(494);
                    break;
                case "3":
                    s = LookupText(500);
                    break;
                case "4":
                    s = LookupText(506);
                    break;
                case "5":
                    s = LookupText(512);
                    break;
                case "6":
                    s = LookupText(518);
                    break;
                case "7":
                    s = LookupText(524);
                    break;
                case "8":
                    s = LookupText(530);
                    break;
                case "9":
                    s = LookupText(536);
                    break;
            }
        
        return s;
        }

    private static string LookupText(int index)
        {
            // Every fragment this class emits passes through this call, which casts the looked-up
            // entry to string.
            return (string)ResourceHost.uv1hP7oE5vh83XMU0A.k33mJOcmI(index);
        }
    
    }
}

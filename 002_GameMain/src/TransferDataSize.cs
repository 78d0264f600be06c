/*
 * Shows the size field on the text every frame, scaled to B, KB, MB or GB by powers of 1024 with
 * two decimals.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransferDataSize : MonoBehaviour
{
    public Text m_txt;
    public long size = 0;

    private void Update()
    {
        m_txt.text = TransferDataSizeTest(size);
    }

    string TransferDataSizeTest(long size)
    {
        string str_size = "";

        if (size < 1024)
        {
            // Bytes also keep two decimals; for example, 5 shows as 5.00 B.
            str_size = size.ToString("0.00") + " B";
        }
        else if (size < 1048576)  //1024^2
        {
            // For example, 1536 falls in this branch and shows as 1.50 KB.
            str_size = (size / 1024f).ToString("0.00") + " KB";
        }
        else if (size < 1073741824)  //1024^3
        {
            str_size = (size / 1024f / 1024f).ToString("0.00") + " MB";
        }
        else if (size >= 1073741824)  //1024^3
        {
            str_size = (size / 1024f / 1024f / 1024f).ToString("0.00") + " GB";
        }

        return str_size;
    }
}

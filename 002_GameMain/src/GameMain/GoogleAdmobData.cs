/*
 * Plain holder for a label, a name and user data.
 */
using UnityEngine;

namespace GameMain
{
    public class GoogleAdmobData
    {
        public string label;
        public string name;
        public object userdata;
    }
}

using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; all four properties start unset, the strings as null.
    /// </summary>
    public class SOLLAZO_User_Model
    {
        public Guid u_id { get; set; }
        public string u_name { get; set; }
        public string u_user { get; set; }
        public string u_pass { get; set; }
    }
}

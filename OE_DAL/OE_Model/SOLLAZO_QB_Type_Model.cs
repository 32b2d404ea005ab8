using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; the string properties start as null, not as empty strings.
    /// </summary>
    public class SOLLAZO_QB_Type_Model
    {
        public Guid t_id { get; set; }
        public Guid t_bid { get; set; }
        public string t_name { get; set; }
        public int t_index { get; set; }
        public string t_note { get; set; }
    }
}

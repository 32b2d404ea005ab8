using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; tp_name and tp_note start as null until assigned.
    /// </summary>
    public class SOLLAZO_TestPapers_Model
    {
        public Guid tp_id { get; set; }
        public string tp_name { get; set; }
        public string tp_note { get; set; }
        public int tp_number { get; set; }
    }
}

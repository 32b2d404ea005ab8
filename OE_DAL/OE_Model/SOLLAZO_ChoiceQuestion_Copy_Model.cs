using System;

namespace OE_Model
{
    /// <summary>
    /// Unset Guid properties stay Guid.Empty, which the DAL's Add and Update send as NULL.
    /// </summary>
    public class SOLLAZO_ChoiceQuestion_Copy_Model
    {
        public Guid cqc_id { get; set; }
        public Guid cqc_tiid { get; set; }
        public int cqc_type { get; set; }
        public string cqc_title { get; set; }
        public int cqc_number { get; set; }
        public int cqc_sort { get; set; }
        public decimal cqc_value { get; set; }
    }
}

using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; the three Guid properties start as Guid.Empty until assigned.
    /// </summary>
    public class SOLLAZO_ChoiceQuestion_Result_Model
    {
        public Guid cqr_id { get; set; }
        public Guid cqr_trid { get; set; }
        public Guid cqr_cqcid { get; set; }
        public int cqr_number { get; set; }
    }
}

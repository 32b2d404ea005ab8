using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; or_answer starts false and the Guids start as Guid.Empty.
    /// </summary>
    public class SOLLAZO_Option_Result_Model
    {
        public Guid or_id { get; set; }
        public Guid or_cqrid { get; set; }
        public Guid or_ocid { get; set; }
        public bool or_answer { get; set; }
    }
}

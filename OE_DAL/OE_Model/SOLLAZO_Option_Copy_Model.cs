using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; oc_answer starts false and the Guids start as Guid.Empty.
    /// </summary>
    public class SOLLAZO_Option_Copy_Model
    {
        public Guid oc_id { get; set; }
        public Guid oc_cpid { get; set; }
        public string oc_option { get; set; }
        public int oc_numnber { get; set; }
        public int oc_sort { get; set; }
        public bool oc_answer { get; set; }
    }
}

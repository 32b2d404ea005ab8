using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; qo_answer starts false and the Guids start as Guid.Empty.
    /// </summary>
    public class SOLLAZO_QB_Option_Model
    {
        public Guid qo_id { get; set; }
        public Guid qo_cpid { get; set; }
        public string qo_option { get; set; }
        public int qo_numnber { get; set; }
        public int qo_sort { get; set; }
        public bool qo_answer { get; set; }
    }
}

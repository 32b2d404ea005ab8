using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; o_answer starts false and the Guids start as Guid.Empty.
    /// </summary>
    public class SOLLAZO_Option_Model
    {
        public Guid o_id { get; set; }
        public Guid o_cpid { get; set; }
        public string o_option { get; set; }
        public int o_numnber { get; set; }
        public int o_sort { get; set; }
        public bool o_answer { get; set; }
    }
}

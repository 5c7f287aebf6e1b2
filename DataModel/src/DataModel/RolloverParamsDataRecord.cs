/*
 * A serializable flat record of one rollover parameter set, with all parameters held in one
 * string.
 */
using System;

namespace DataModel
{
    [Serializable]
    public sealed class RolloverParamsDataRecord
    {
        public long Id { get; set; }

        public byte NodeType { get; set; }

        public int ParameterType { get; set; }

        public String Parameters { get; set; }

        public override String ToString()
        {
            // Id 5, NodeType 2 gives "Id: 5. Type 2. ParameterType: ...".
            return String.Format("Id: {0}. Type {1}. ParameterType: {2}. Parameters {3}.",
                Id, NodeType, ParameterType, Parameters);
        }
    }
}

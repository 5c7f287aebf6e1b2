/*
 * Job kinds; Intermarket and Evaluate carry the short labels IMkt and Eval.
 */
using System.ComponentModel;

namespace Shared {
    public enum JobType {
        None = 0,
        Load,
        Train,
        [Description("IMkt")]
        Intermarket,
        [Description("Eval")]
        Evaluate
    }
}

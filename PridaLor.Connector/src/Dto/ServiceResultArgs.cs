/*
 * Base result for connector calls: success and done flags, any exception, and problem and solution
 * texts.
 */
using System;

namespace PridaLor.Connector.Dto
{
    
    public class ServiceResultArgs
    {

        public Exception Exception { get; set; }
        public string ProblemText { get; set; }
        public string SolutionText { get; set; }
        public bool Successful { get; set; }
        public bool Done { get; set; }
    }
}

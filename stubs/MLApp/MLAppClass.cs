// Stand-in for MATLAB's COM automation server (MLApp.MLAppClass), which this machine lacks.
// It evaluates the arithmetic that XQModel.RunMatlab sends (+ - * / and parentheses) and answers
// as MATLAB echoes an unnamed result: "ans =", then the value.
using System;
using System.Data;
using System.Globalization;

namespace MLApp
{
    public class MLAppClass
    {
        public string Execute(string command)
        {
            object value = new DataTable().Compute(command, null);
            return "\nans =\n\n    " + Convert.ToDouble(value).ToString(CultureInfo.InvariantCulture) + "\n\n";
        }
    }
}

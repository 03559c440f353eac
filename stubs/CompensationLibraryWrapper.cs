// Stand-in for the native CMU compensation library. Each family (DalroVik_ and AgE5250A_) keeps
// one loaded table. A compensation file is plain text, one line per frequency:
//   frequency residual_real residual_imaginary
// a series residual impedance; the E5250A family's file gives it per metre of cable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    public static class CompensationLibraryWrapper
    {
        private static double[][] table;
        private static double[][] e5250aTable;

        public static bool DalroVik_SetCompenCFile(string path)
        {
            return Load(path, ref table);
        }

        public static void DalroVik_Reset()
        {
            table = null;
        }

        public static void DalroVik_CompenImpedance(double freq, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            SubtractResidual(table, freq, 1.0, raw_r, raw_i, out compen_r, out compen_i);
        }

        public static void DalroVik_CompenAdmittance(double freq, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            CompensateAdmittance(table, freq, 1.0, raw_r, raw_i, out compen_r, out compen_i);
        }

        public static bool AgE5250A_SetCompenCFile(string path)
        {
            return Load(path, ref e5250aTable);
        }

        public static void AgE5250A_Reset()
        {
            e5250aTable = null;
        }

        public static void AgE5250A_CompenImpedance(double freq, double triaxialLength, double userTriaxialLength, double userCoaxialLength, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            SubtractResidual(e5250aTable, freq, triaxialLength + userTriaxialLength + userCoaxialLength, raw_r, raw_i, out compen_r, out compen_i);
        }

        public static void AgE5250A_CompenAdmittance(double freq, double triaxialLength, double userTriaxialLength, double userCoaxialLength, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            CompensateAdmittance(e5250aTable, freq, triaxialLength + userTriaxialLength + userCoaxialLength, raw_r, raw_i, out compen_r, out compen_i);
        }

        /// <summary>
        /// Loads the file into the table; a missing, empty or malformed file leaves the table as
        /// it was and returns false.
        /// </summary>
        private static bool Load(string path, ref double[][] target)
        {
            List<double[]> rows = new List<double[]>();
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Trim().Length == 0) continue;
                    string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length != 3) return false;
                    double[] row = new double[3];
                    for (int k = 0; k < 3; k++)
                    {
                        if (!Double.TryParse(fields[k], NumberStyles.Float, CultureInfo.InvariantCulture, out row[k])) return false;
                    }
                    rows.Add(row);
                }
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
            catch (ArgumentException) { return false; }
            if (rows.Count == 0) return false;
            target = rows.ToArray();
            return true;
        }

        /// <summary>
        /// Subtracts the residual of the nearest listed frequency, times the given factor; with no
        /// table the values pass unchanged.
        /// </summary>
        private static void SubtractResidual(double[][] residuals, double freq, double factor, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            compen_r = raw_r;
            compen_i = raw_i;
            if (residuals == null) return;
            double[] nearest = residuals[0];
            foreach (double[] row in residuals)
            {
                if (Math.Abs(row[0] - freq) < Math.Abs(nearest[0] - freq)) nearest = row;
            }
            compen_r -= nearest[1] * factor;
            compen_i -= nearest[2] * factor;
        }

        private static void CompensateAdmittance(double[][] residuals, double freq, double factor, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            double z_r, z_i;
            if (residuals == null)
            {
                compen_r = raw_r;
                compen_i = raw_i;
                return;
            }
            Invert(raw_r, raw_i, out z_r, out z_i);
            SubtractResidual(residuals, freq, factor, z_r, z_i, out z_r, out z_i);
            Invert(z_r, z_i, out compen_r, out compen_i);
        }

        private static void Invert(double r, double i, out double inv_r, out double inv_i)
        {
            double norm = r * r + i * i;
            inv_r = r / norm;
            inv_i = -i / norm;
        }
    }
}

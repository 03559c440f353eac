namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <summary>
    /// Represents an object which can read the response from the instrument.
    /// </summary>
    public interface IResponseReader
    {
        int ReadAsInt();
        int ReadAsInt(int timeout);

        /// <summary>
        /// Each Read returns the answer to the last query written; read without a pending query and
        /// the result depends on the implementation.
        /// </summary>
        string ReadAsString();
        string ReadAsString(int timeout);

        string[] ReadCsvAsStringArray();
        string[] ReadCsvAsStringArray(int timeout);

        string[] ReadSsvAsStringArray();
        string[] ReadSsvAsStringArray(int timeout);

        /// <summary>
        /// The count gives how many bytes to read.
        /// </summary>
        byte[] ReadAsByteArray(int count);
        byte[] ReadAsByteArray(int count, int timeout);
    }
}

namespace SampleProj
{
    class Program
    {
        /// <summary>
        /// Entry point is empty, so none of the samples run on start.
        /// </summary>
        static void Main(string[] args)
        {
        }

    }
}

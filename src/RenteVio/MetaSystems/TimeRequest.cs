namespace RenteVio.MetaSystems
{
    /// <summary>
    /// One request to the TimeService; Finished turns true when it is answered.
    /// </summary>
    public class TimeRequest
    {
        public bool Finished { get; private set; }

        internal void Finish()
        {
            Finished = true;
        }
    }
}

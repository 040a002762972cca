namespace DaldeRio.Core
{
    using Boomlagoon.JSON;

    /// <summary>
    /// Returns void, so post-parsing can only act on obj, never replace it.
    /// </summary>
    public interface IRequestPostParser
    {
        /// <summary>
        /// Высшее абстрактное событие после десериализации.
        /// </summary>
        void OnDeserialized(JsonObject obj);
    }

}

namespace DaldeRio.Core
{
    using Boomlagoon.JSON;

    /// <summary>
    /// Returns a JsonObject, so implementers may replace the data rather than only change obj.
    /// </summary>
    public interface IRequestPreParser
    {
        /// <summary>
        /// Вызывается при сериализации, до того как она была отправлена на сервер.
        /// Этот метод дает возможность изменить данные перед отправкой.
        /// </summary>
        JsonObject OnSerialized(JsonObject obj);
    }


}

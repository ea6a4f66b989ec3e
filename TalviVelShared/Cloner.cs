namespace TalviVel.Shared
{
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    public static class Cloner
    {
        /// <summary>
        /// Deep copy through a serialization round trip; the type must be [Serializable].
        /// </summary>
        public static T Clone<T>(T obj)
        {
            if (obj == null)
            {
                return default(T);
            }

            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}

using ni.serialization;

namespace ni.core
{
    /// <summary>
    /// Something that writes its state into a JSON object and reads it back.
    /// </summary>
    public interface ISerializable
    {
        void serialize(JsonSerializer json);

        void unSerialize(JsonSerializer json);
    }
}

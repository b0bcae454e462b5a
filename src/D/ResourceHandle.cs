namespace D
{
    /// <summary>
    /// A resource that a manager has loaded.
    /// </summary>
    public class ResourceHandle<T>
    {
        private readonly T myValue;

        public ResourceHandle(T value)
        {
            myValue = value;
        }

        public T getValue()
        {
            return myValue;
        }
    }
}

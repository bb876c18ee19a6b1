namespace Alrenix.Framework.Saving
{
    public enum SaveObjectType
    {
        Integer,
        Boolean
    }
}

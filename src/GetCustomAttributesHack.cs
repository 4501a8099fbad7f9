// ReSharper disable once CheckNamespace
public static class GetCustomAttributesHack<TAttribute> where TAttribute : System.Attribute
{
    static readonly TAttribute[] Empty = new TAttribute[0];

    /// <summary>
    /// Lookups throw until MarkGenerated sets this flag. The flag is separate for each closed
    /// TAttribute, so each attribute type needs its own call.
    /// </summary>
    static bool _generated;

    public static void MarkGenerated()
    {
        _generated = true;
    }

    static readonly System.Collections.Generic.Dictionary<System.Type, TAttribute[]> CompiledAttributes = new System.Collections.Generic.Dictionary<System.Type, TAttribute[]>();

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the same type is registered twice.
    /// </summary>
    public static void Register(System.Type type, TAttribute[] attributes)
    {
        CompiledAttributes.Add(type, attributes);
    }

    public static TAttribute[] GetCustomAttributes(System.Type type)
    {
        if (!_generated)
        {
            throw new System.InvalidOperationException(string.Format("GetCustomAttributesHack not generated for {0}", typeof(TAttribute).Name));
        }

        TAttribute[] attributes;

        if (CompiledAttributes.TryGetValue(type, out attributes))
        {
            return attributes;
        }

        // A type with no entry gets the shared empty array rather than null, so callers can loop
        // over the result without a null check.
        return Empty;
    }
}

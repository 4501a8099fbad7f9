/*
 * Tests a per-attribute registry of attribute arrays keyed by type: a duplicate registration
 * throws, reads after MarkGenerated return the registered array or empty, and reads before it
 * throw. Each test uses its own closed generic alias, so their static state stays separate.
 */
using System;
using Xunit;
using Obsolete = GetCustomAttributesHack<System.ObsoleteAttribute>;
using Serializable = GetCustomAttributesHack<System.SerializableAttribute>;
using Flags = GetCustomAttributesHack<System.FlagsAttribute>;

public class GetCustomAttributesHackTests
{
    [Fact]
    public void ReadsRegisteredArray()
    {
        var attributes = new[] { new ObsoleteAttribute() };
        Obsolete.Register(typeof(int), attributes);
        Obsolete.Register(typeof(string), new ObsoleteAttribute[0]);
        Assert.Throws<ArgumentException>(() => Obsolete.Register(typeof(int), attributes));
        Obsolete.MarkGenerated();
        // Assert.Same requires the very instance registered, not an equal copy.
        Assert.Same(attributes, Obsolete.GetCustomAttributes(typeof(int)));
    }

    [Fact]
    public void UnregisteredTypeReadsEmpty()
    {
        Serializable.MarkGenerated();
        Assert.Empty(Serializable.GetCustomAttributes(typeof(int)));
    }

    [Fact]
    public void ReadBeforeMarkGeneratedThrows()
    {
        Flags.Register(typeof(int), new FlagsAttribute[0]);
        var error = Assert.Throws<InvalidOperationException>(() => Flags.GetCustomAttributes(typeof(int)));
        // The message must name the attribute type argument.
        Assert.Contains("FlagsAttribute", error.Message);
    }
}

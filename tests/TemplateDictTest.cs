/*
 * Loads template tables from XML strings without starting the game. It checks that keys keep
 * document order, that lookups work by key, and that each entry is initialised once.
 */
using System.Collections.Generic;
using Xunit;

public class TemplateDictTest
{
    /// <summary>A text template that counts its Init calls (MaxSpeed's Init leaves no trace).</summary>
    public class CountedTxt : TxtTemplate
    {
        public int inits;
        public override void Init() { inits++; }
    }

    [Fact]
    public void TableFilledFromXmlKeyedInOrderAndInitialised()
    {
        var speed = new MaxSpeedData();
        // Each Property comes from attributes; mList keeps the file order 3, 1, 2, while the
        // indexer looks entries up by Level.
        speed.Load("<Object><Property Level=\"3\" Value=\"30\" Cost=\"300\"/><Property Level=\"1\" Value=\"10\" Cost=\"100\"/>"
            + "<Property Level=\"2\" Value=\"20\" Cost=\"200\"/></Object>");
        Assert.Equal(new List<int> { 3, 1, 2 }, speed.mList);
        Assert.Equal(10, speed[1].Value);
        Assert.Equal(300, speed[3].Cost);

        var texts = new TemplateDict<string, CountedTxt>();
        // The element form uses Key and Value children inside an element named after the template
        // type.
        texts.Load("<Object><CountedTxt><Key>b</Key><Value>乙</Value></CountedTxt><CountedTxt><Key>a</Key><Value>甲</Value></CountedTxt></Object>");
        Assert.Equal(new List<string> { "b", "a" }, texts.mList);
        Assert.Equal("甲", texts["a"].Value);
        Assert.All(texts.Values, t => Assert.Equal(1, t.inits));
    }
}

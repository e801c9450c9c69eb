/*
 * Checks the phone-number input both through typed commands and through its validator directly. It
 * also checks the reply model through Json.NET and its own CreateFromJSON, and the lookup from
 * vessel code to ship name.
 */
using System.Linq;
using Newtonsoft.Json;
using TMPro;
using Xunit;

/// <summary>The phone-number field and the reply model.</summary>
public class ModelTests
{
    [Fact]
    public void PhoneNumberDigitsAreFormattedAsTypedAndOtherCharactersRefused()
    {
        Live.Start(0);
        Dashboard.Command("type PhoneNumber 123");
        Assert.Equal("(123) ", Live.Get<TMP_Text>("PhoneNumber").text);
        // Typed letters and hyphens are refused, while digits keep filling the "(123) 456-7890"
        // pattern.
        Dashboard.Command("type PhoneNumber 4x5-67890");
        Assert.Equal("(123) 456-7890", Live.Get<TMP_Text>("PhoneNumber").text);
        string text = "(1";
        var pos = 2;
        // Called directly, a refused character returns (char)0 and leaves the text unchanged.
        Assert.Equal((char)0, new TMP_PhoneNumberValidator().Validate(ref text, ref pos, 'x'));
        Assert.Equal("(1", text);
    }

    [Fact]
    public void AReplyDeserializesIntoJsonDataAndACodeGivesItsShipName()
    {
        const string reply = "{\"sadodata\": {\"map\": {\"navigation\": {\"lat\": {\"key\": \"lat\", \"vocURN\": null, \"value\": \"42° 14' 24.5\\\" N\", \"uom\": \"DMS\"}}," +
            " \"tss\": {\"salinity\": {\"key\": \"salinity\", \"vocURN\": null, \"value\": \"35.66\", \"uom\": \"PSU\"}}}}}";
        foreach (var data in new[] { JsonConvert.DeserializeObject<JsonData>(reply), JsonData.CreateFromJSON(reply) })
        {
            Assert.Equal("42° 14' 24.5\" N", data.sadodata.map.navigation.lat.value);
            Assert.Equal("35.66", data.sadodata.map.tss.salinity.value);
            // The reply has no meteo group, yet its items still exist, with null values.
            Assert.Null(data.sadodata.map.meteo.airTemperature.value);
        }
        // An unknown code gets the same name as 29HE.
        Assert.Equal(new[] { "BIO HESPERIDES", "BO SARMIENTO DE GAMBOA", "BO GARCIA DEL CID", "BIO HESPERIDES" },
            new[] { "29HE", "29AH", "29GD", "29XX" }.Select(code => new Ship(code).name));
    }
}

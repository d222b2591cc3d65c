/*
 * Protocol record tying a recipe slot and character slot to one character ID, under JSON keys
 * C01–C03.
 */
using GarmeLia.Common; using Newtonsoft.Json;
namespace SytaLin {

[ProtocolMember()] public class CMakeCharRecipeSubInfo
{
	[JsonProperty("C01")] public byte u8RecipeSlot = 0;
	[JsonProperty("C02")] public byte u8CharSlot = 0;
	[JsonProperty("C03")] public int i32CharID = 0;
};

}

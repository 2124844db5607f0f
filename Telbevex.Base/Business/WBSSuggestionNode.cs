/*
 * A recursive name and children node mapped to lowercase JSON keys; IsLeaf treats a missing
 * children list and an empty one alike.
 */
using System.Text.Json.Serialization;

namespace Telbevex.Base.Business;

/// <summary>Lightweight JSON suggestion node.</summary>
public class WBSSuggestionNode
{
    [JsonPropertyName("name")]
    public string Name { get; set; } = "";

    [JsonPropertyName("children")]
    public List<WBSSuggestionNode>? Children { get; set; }

    public bool IsLeaf => Children == null || Children.Count == 0;
}

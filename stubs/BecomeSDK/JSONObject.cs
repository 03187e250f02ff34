// Replacement for the ad plug-in's JSONObject: parses and writes JSON, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace BecomeSDK
{
	public class JSONObject
	{
		readonly JsonNode node;

		/// <summary>An empty array.</summary>
		public JSONObject() { node = new JsonArray(); }

		public JSONObject(string json) { node = JsonNode.Parse(json); }

		JSONObject(JsonNode node) { this.node = node; }

		static JSONObject Wrap(JsonNode node) { return node == null ? null : new JSONObject(node); }

		/// <summary>The field of an object; null when missing.</summary>
		public JSONObject this[string name]
		{
			get { JsonObject o = node as JsonObject; return o == null ? null : Wrap(o[name]); }
		}

		/// <summary>The element of an array, or the value of an object's field at that position.</summary>
		public JSONObject this[int index]
		{
			get
			{
				if (node is JsonArray) return Wrap(((JsonArray)node)[index]);
				JsonObject o = node as JsonObject;
				return o == null ? null : Wrap(o.ElementAt(index).Value);
			}
		}

		public int Count
		{
			get { return node is JsonArray ? ((JsonArray)node).Count : node is JsonObject ? ((JsonObject)node).Count : 0; }
		}

		public JSONObject GetField(string name) { return this[name]; }

		/// <summary>The value as a number; 0 when it is not one.</summary>
		public float n
		{
			get
			{
				JsonValue v = node as JsonValue;
				double d;
				if (v != null && v.TryGetValue(out d)) return (float)d;
				string s;
				return v != null && v.TryGetValue(out s) && double.TryParse(s, out d) ? (float)d : 0;
			}
		}

		/// <summary>The value as text; a number or boolean is given as its JSON text.</summary>
		public string str
		{
			get
			{
				JsonValue v = node as JsonValue;
				string s;
				if (v == null) return null;
				return v.TryGetValue(out s) ? s : v.ToJsonString();
			}
		}

		/// <summary>Adds a string to the array.</summary>
		public void Add(string value) { ((JsonArray)node).Add(value); }

		public override string ToString() { return node.ToJsonString(); }
	}
}

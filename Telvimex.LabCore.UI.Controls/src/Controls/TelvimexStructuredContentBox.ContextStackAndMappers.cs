/*
 * Provides the context stack used while mapping content, and a registry that picks the mapper for
 * a node. DeepPeek searches the stack from the top for the first context of a given type. The
 * registry stores mappers under case-insensitive keys built from node name, class and id.
 * FindBestMapper tries the most specific key for an element first, then falls back to shorter
 * class prefixes and finally no class. Nodes that are not elements are looked up by their node
 * type. Two subclasses fix the mapper type for style mappers and flow breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Controls.StyleMappers;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class TelvimexStructuredContentBoxContextStack : Stack<RscbContextBase>
  {
    public T DeepPeek<T>() where T : RscbContextBase
    {
      // Stack enumeration starts at the top, so the innermost matching context wins.
      return this.OfType<T>().FirstOrDefault();
    }
  }

  public class TelvimexStructuredContentBoxMappers<T>
  {
    /// <summary>
    /// Names, classes and ids match regardless of case.
    /// </summary>
    private readonly Dictionary<string, T> dictionary = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

    public bool IsEmpty
    {
      get
      {
        return dictionary.Count == 0;
      }
    }

    public T Add(T styleMapper, string nodeName)
    {
      return Add(styleMapper, nodeName, null, null);
    }

    public T Add(T styleMapper, string nodeName, string elementClass)
    {
      return Add(styleMapper, nodeName, elementClass, null);
    }

    public T Add(T styleMapper, string nodeName, string elementClass, string elementId)
    {
      Guard.ArgumentIsNotNull(styleMapper, "styleMapper");
      Guard.ArgumentIsNotNullOrEmpty(nodeName, () => nodeName);
      var key = DictionaryKey(nodeName, elementClass, elementId);
      // Dictionary.Add throws ArgumentException for a key already registered; use Override to
      // replace one.
      dictionary.Add(key, styleMapper);
      return styleMapper;
    }

    public T Override(T styleMapper, string nodeName, string elementClass)
    {
      Override(styleMapper, nodeName, elementClass, null);
      return styleMapper;
    }
    public void Override(T styleMapper, string nodeName, string elementClass, string elementId)
    {
      Guard.ArgumentIsNotNull(styleMapper, "styleMapper");
      Guard.ArgumentIsNotNullOrEmpty(nodeName, () => nodeName);
      var key = DictionaryKey(nodeName, elementClass, elementId);
      // Remove is a no-op for a missing key, so Override also registers new keys.
      dictionary.Remove(key);
      dictionary.Add(key, styleMapper);
    }

    public T FindBestMapper(XNode node)
    {
      Guard.ArgumentIsNotNull(node, () => node);
      var bestStyleMapper = default(T);
      XElement el = node as XElement;
      if (el != null)
      {
        // id element attribute is searched
        var id = el.AttributeValue("id");
        var classAttr = el.Attribute("class");
        // for the class element attibute, we also have to check for readably split joined values
        // e.g. ingredient treatment should also match for ingredient
        var attrValue = classAttr == null ? string.Empty : classAttr.Value;
        // Only spaces separate class names; repeated spaces yield no empty entries.
        var attrValues = attrValue.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

        for (var i = attrValues.Length; i >= 0; i--)
        {
          var attrValuesIterator = string.Join(" ", attrValues, 0, i);
          // Without an id the three-part key already equals the two-part one, so the second lookup
          // is skipped.
          if (!dictionary.TryGetValue(DictionaryKey(el.Name.LocalName, attrValuesIterator, id), out bestStyleMapper) && !string.IsNullOrEmpty(id))
          {
            dictionary.TryGetValue(DictionaryKey(el.Name.LocalName, attrValuesIterator), out bestStyleMapper);
          }
          // fallback "default"-case; only proceed with a less specifiged key if nothing was found so far
          if (!Equals(bestStyleMapper, default(T)))
          {
            break;
          }
        }
      }
      else
      {
        // A text node, for example, is looked up as "type:Text||", so registrations must use node
        // names of that form.
        var key = "type:" + NodeTypeToString(node.NodeType);
        dictionary.TryGetValue(DictionaryKey(key), out bestStyleMapper);
      }
      return bestStyleMapper;
    }
    
    public void Clear()
    {
      dictionary.Clear();
    }

    private static string DictionaryKey(string nodeName)
    {
      return nodeName + "||";
    }

    private static string DictionaryKey(string nodeName, string elementClass)
    {
      var result = nodeName + "|";
      result += elementClass;
      result += "|";
      return result;
    }

    /// <summary>
    /// A null class or id contributes nothing: ("p", null, null) gives "p||", the same key as
    /// DictionaryKey("p"), so all overloads address the same entries.
    /// </summary>
    private static string DictionaryKey(string nodeName, string elementClass, string elementId)
    {
      var result = nodeName + "|";
      result += elementClass;
      result += "|";
      result += elementId;
      return result;
    }

    private static string NodeTypeToString(System.Xml.XmlNodeType nodeType)
    {
      if (nodeTypeStrings == null)
      {
        // The list is indexed by the enum value, which assumes the names are held in value order
        // starting at 0.
        var nodeTypes = ReflectionTools.GetEnumValues(typeof(System.Xml.XmlNodeType));
        nodeTypeStrings = nodeTypes.Select(Convert.ToString).ToList();
      }
      return nodeTypeStrings[(int)nodeType];
    }

    /// <summary>
    /// Being static in a generic class, one list is shared by all instances with the same T; it is
    /// filled on the first lookup for a node that is not an element.
    /// </summary>
    private static IList<string> nodeTypeStrings;
  }

  public class TelvimexStructuredContentBoxStyleMappers : TelvimexStructuredContentBoxMappers<RscbStyleMapperBase>
  {
  }

  public class TelvimexStructuredContentBoxFlowBreakMappers : TelvimexStructuredContentBoxMappers<FlowBreaks>
  {
  }
}

/*
 * Bundles a MindFusion AnchorPattern and Shape with a name and a text, all stored exactly as
 * passed to the constructor and exposed through properties.
 */
using MindFusion.Diagramming;

namespace MetaLanguage
{
  public class DrawNode
  {
    private AnchorPattern _Anchor;
    private Shape _Template;
    private string _Name;
    private string _Text;

    public DrawNode(AnchorPattern pAnchor, Shape pTemplate, string pName, string pText)
    {
      _Anchor = pAnchor;
      _Template = pTemplate;
      _Name = pName;
      _Text = pText;
    }

    public AnchorPattern Anchor { get { return _Anchor; } }
    public Shape Template { get { return _Template; } }
    public string Name { get { return _Name; } }
    /// <summary>
    /// Only Text can be replaced after construction; the other three values stay fixed.
    /// </summary>
    public string Text { get { return _Text; } set { _Text = value; } }
  }
}

/*
 * Pairs a diagram Shape with a name and a text; Head and Name are fixed at construction, and only
 * Text can be reassigned.
 */
using MindFusion.Diagramming;
using System.Windows.Forms;

namespace MetaLanguage
{
    public class DrawConnector
    {
        private Shape _Head;
        private string _Name, _Text;

        public DrawConnector(Shape pHead, string pName, string pText)
        {
            _Head = pHead;
            _Name = pName;
            _Text = pText;
        }

        public Shape Head
        {
            get { return _Head; }
        }
        public string Name
        {
            get { return _Name; }
        }
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }
}

/*
 * Holds a literal method body that Generate appends unchanged; subclasses override Generate to
 * build the text from templates instead.
 */
using System.Text;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsMethodBody : ICsGenerator
    {
        private string body;
        public virtual string Body
        {
            get { return body; }
            set { body = value; }
        }
        
        internal CsMethodBody()
        {
        }

        internal CsMethodBody(string body)
        {
            this.body = body;
        }

        public virtual void Generate(StringBuilder builder)
        {
            builder.Append(body);
        }
    }
}

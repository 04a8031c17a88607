/*
 * Pairs a generated method parameter with its query-side name and bound parameter name, and
 * renders the query condition that compares the two.
 */
using System.Text;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsHbmQueryParameter
	{
		public CsParameter CsParameter{get;private set;}
		public string HbmName{get;private set;}
		public string HbmParameterName{get;private set;}
		public bool MultipleValues { get; private set;}
		public bool NullValue { get; private set; }

		public CsHbmQueryParameter( string hbmName, string hbmParameterName, CsParameter csParameter, bool multipleValues, bool nullValue)
		{
			this.CsParameter = csParameter;
			this.HbmName = hbmName;
			this.HbmParameterName = hbmParameterName;
			this.MultipleValues = multipleValues;
			this.NullValue = nullValue;
		}
		
		/// <summary>
		/// Multi-valued parameters give an in-list and all others an equality. For example, HbmName
		/// "o.id" with HbmParameterName "ids" gives "o.id in( :ids )".
		/// </summary>
		public void Generate( StringBuilder builder)
		{
			if (MultipleValues)
				builder.Append( string.Format("{0} in( :{1} )", HbmName, HbmParameterName));
			else
				builder.Append(string.Format("{0} = :{1}", HbmName, HbmParameterName));
		}
	}
}

/*
 * Describes one join step in a generated query: the alias it starts from, the property it follows
 * and a fresh alias for what it reaches.
 */
using System;
using System.Collections.Generic;
using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsHbmQueryJoin
    {
        private string previousAlias;
        private CsProperty property;
        private string nextAlias;

        public string PreviousAlias
        {
            get { return previousAlias; }
        }

        internal CsProperty Property
        {
            get { return property; }
        }

        internal string NextAlias
        {
            get { return nextAlias; }
        }

        internal string PropertyName
        {
            get { return property.Name; }
        }

        /// <summary>
        /// Picks an alias not yet in the shared usedAliases list and adds it there, so later joins
        /// built with the same list avoid it. If the alias from MakeLCFirst and its _1 form are
        /// both taken, the loop settles on _2, trying at most 1000 suffixes.
        /// </summary>
        internal CsHbmQueryJoin(string previousAlias, List<string> usedAliases, CsProperty property)
        {
            this.previousAlias = previousAlias;
            this.property = property;
            this.nextAlias = Parsing.MakeLCFirst(property.Name);
            int i = 0;
            while (i<1000 && usedAliases.Contains(this.nextAlias))
            {
                i++;
                this.nextAlias = String.Format("{0}_{1}", Parsing.MakeLCFirst(property.Name), i.ToString());
            }

            usedAliases.Add(this.nextAlias);
        }
    }
}

/*
 * Describes one method to emit: its visibility, polymorph, static flag, return type, parameters
 * and body. Its Signature, the name followed by each parameter's type string, is the key CsClass
 * uses in its Methods dictionary. Generate first checks that signature against methods in the base
 * class chain. On a match the method becomes new when static and override otherwise. It then fills
 * the method template with the parameter list and the body's generated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using rallaVex.CsGen.CS.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsMethod : CsEntity<StandardObject, CsClass>, ICsGenerator
    {
        internal CsVisibility Visibility { get; set; }
        internal CsType ReturnType { get; set; }
        internal CsPolymorph MethodPolymorph { get; set; }
        public bool Static { get; set; }
        internal Dictionary<string, CsParameter> Parameters { get; private set; }
        public CsMethodBody Body { get; set; }

        public string Signature 
        {
            get
            {
                // Only parameter types go in, not names. A method Save with parameters whose type
                // strings are T1 and T2 gives Save|T1|T2|, and with no parameters it gives Save|.
                string signature = Name+"|";
                signature = Parameters.Values.Aggregate(signature , (current, param) => current + (param.CsType.GetCsTypeString(false) + "|"));
                return signature;
            }
        }

        internal CsMethod(string name, CsVisibility visibility, CsPolymorph methodPolymorph, bool _static, CsType returnType, CsClass parent) 
            : base(name, parent)
        {
            // No body is set here, so Body must be assigned before Generate, which calls
            // Body.Generate.
            Init(visibility, methodPolymorph, _static, returnType, new Dictionary<string,CsParameter>());
        }

        internal CsMethod(string name, CsVisibility visibility, CsPolymorph methodPolymorph, bool _static, CsType returnType, CsMethodBody body, CsClass parent, Dictionary<string, CsParameter> parameters)
            : base(name, parent)
        {
            Init(visibility, methodPolymorph, _static, returnType, parameters);
            Body = body;
        }

        private void Init(CsVisibility visibility, CsPolymorph methodPolymorph, bool _static, CsType returnType, Dictionary<string, CsParameter> parameters)
        {
            Visibility = visibility;
            MethodPolymorph = methodPolymorph;
            Static = _static;
            ReturnType = returnType;
            // The dictionary is stored as passed, so later AddParameter calls also change the
            // caller's dictionary.
            Parameters = parameters;
        }

        internal void AddParameter(CsParameter parameter)
        {
            // Keyed by parameter name, so a second parameter with the same name replaces the
            // first, and the Signature changes with it.
            Parameters[parameter.Name] = parameter;
        }

        private void FixMethodPolymorphForInheritance()
        {
            // Runs on every Generate, so the result depends on the base classes' Methods at that
            // moment.
            if (Parent.BaseClass != null && MethodSignatureMatchesWithParent())
            {
                if (Static)
                {
                    MethodPolymorph = CsPolymorph._new;
                }
                else
                {
                    MethodPolymorph = CsPolymorph._override;
                }
            }
        }

        private bool MethodSignatureMatchesWithParent()
        {
            // Walks up the base chain and stops at the first class holding a method with this
            // Signature and the same parameter types. Parent.Methods[Signature] needs this method
            // registered under its current signature, or the Dictionary indexer throws
            // KeyNotFoundException.
            CsClass baseClass = Parent.BaseClass;
            bool nameAndParamsMatch = false;
            while (baseClass != null)
            {
                // Methods is keyed by signature, name and parameter types.
                if (baseClass.Methods.ContainsKey(Signature) && baseClass.Methods[Signature].Parameters.Count == Parent.Methods[Signature].Parameters.Count)
                {
                    var parentParams = baseClass.Methods[Signature].Parameters.Values.ToList();
                    // Aggregate without a seed throws on an empty sequence, so parameterless
                    // methods take the else branch, where the matching key settles it.
                    if (parentParams.Count > 0)
                    {
                        // Types are joined in order with spaces, so for types T1 and T2 both sides
                        // must read T1 T2.
                        string concatenatedParentTypes = parentParams.Select( p => p.CsType.GetCsTypeString(false)).Aggregate( (concat, t) => concat + " " + t);
                        var parameters = Parent.Methods[Signature].Parameters.Values.ToList();
                        string concatenatedTypes = parameters.Select(p => p.CsType.GetCsTypeString(false)).Aggregate((concat, t) => concat + " " + t);
                        nameAndParamsMatch |= concatenatedParentTypes == concatenatedTypes;
                    }
                    else
                    {
                        // For example, a derived class's static Count, with signature Count|,
                        // finds the base's Count and becomes new.
                        nameAndParamsMatch = true;
                    }
                }
                if (nameAndParamsMatch) break;
                baseClass = baseClass.BaseClass;
            }
            return nameAndParamsMatch;
        }

        private string GetParameters()
        {
            var parameters = new StringBuilder();
            foreach (var param in Parameters.Values)
            {
                parameters.Append(", ");
                param.Generate(parameters);
            }
            // Each parameter is prefixed with a comma and a space, and the first two characters
            // are dropped. Parameters generating a and b give a, b, and no parameters give an
            // empty string.
            return parameters.ToString() == "" ? "" : parameters.ToString().Substring(2);
        }

        public void Generate(StringBuilder builder)
        {
            // Polymorph is set from the base chain before the template reads it.
            FixMethodPolymorphForInheritance();
            var template = TemplateFactory.GetMethod();
            template["visibility"] = Parsing.GetKeywordEnum(Visibility);
            template["polymorph"] = Parsing.GetKeywordEnum(MethodPolymorph);
            template["static"] = Static ? "static" : "";
            template["returnType"] = ReturnType.GetCsTypeString(false);
            template["methodName"] = Name;
            template["parameters"] = GetParameters();
            template["body"] = GetMethodBody();
            builder.Append(template.GetFilledInTemplate());
        }

        private string GetMethodBody()
        {
            var sb = new StringBuilder();
            Body.Generate(sb);
            return sb.ToString();
        }
    }
}

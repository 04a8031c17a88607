/*
 * Supplies the text templates used by the C# generator, one getter per template file, each
 * returning a new template built from an embedded resource. Every getter funnels into GetTemplate.
 * GetTemplate reads the resource text through IO.GetEmbedResTextFromCalAsm and hands it to
 * TextTemplate.GetFromContent. Nothing is cached, so each call reads the resource and calls
 * GetFromContent again. Callers fill named placeholders through the template's indexer and then
 * call GetFilledInTemplate, as CsInnerEnum and CsProject do.
 */
using System;
using System.Collections.Generic;
using Utils.IO;
using Utils.Text;

namespace rallaVex.CsGen.CS.Templates
{
    /// <summary>
    /// The class is public but every getter is internal, so only code in the same assembly can
    /// fetch templates.
    /// </summary>
    public class TemplateFactory
    {
        internal static TextTemplate GetClass()
        {
            return GetTemplate("Class.cst");
        }

        /// <summary>
        /// CsProject.SetConfigFileItem fills this template's assemblyName placeholder and writes
        /// the result to Hbm.config in the code root.
        /// </summary>
        internal static TextTemplate GetHbmConfig()
        {
            return GetTemplate("HbmConfig.xml");
        }

        internal static TextTemplate GetHbmQuery_CheckParameterNull()
        {
            return GetTemplate("HbmQuery - Check Parameter Null.cst");
        }

        internal static TextTemplate GetHbmQuery_Count()
        {
            return GetTemplate("HbmQuery - Count.cst");
        }

        internal static TextTemplate GetHbmQuery_ParseQuery()
        {
            return GetTemplate("HbmQuery - Parse Query.cst");
        }

        internal static TextTemplate GetHbmQuery_ReturnList()
        {
            return GetTemplate("HbmQuery - Return List.cst");
        }

        internal static TextTemplate GetHbmQuery_ReturnSingleValue()
        {
            return GetTemplate("HbmQuery - Return Single Value.cst");
        }

        internal static TextTemplate GetHbmQuery_Select()
        {
            return GetTemplate("HbmQuery - Select.cst");
        }

        internal static TextTemplate GetHbmQuery_SetFirstResult_Condition()
        {
            return GetTemplate("HbmQuery - Set First Result - Condition.cst");
        }

        internal static TextTemplate GetHbmQuery_SetFirstResult()
        {
            return GetTemplate("HbmQuery - Set First Result.cst");
        }

        internal static TextTemplate GetHbmQuery_SetMaxResults_Condition()
        {
            return GetTemplate("HbmQuery - Set Max Results - Condition.cst");
        }

        internal static TextTemplate GetHbmQuery_SetMaxResults()
        {
            return GetTemplate("HbmQuery - Set Max Results.cst");
        }

        internal static TextTemplate GetHbmQuery_SetParameterQuery_List()
        {
            return GetTemplate("HbmQuery - Set Parameter Query - List.cst");
        }

        internal static TextTemplate GetHbmQuery_SetParameterQuery()
        {
            return GetTemplate("HbmQuery - Set Parameter Query.cst");
        }

        internal static TextTemplate GetHbmQuery_SetParameterValue_List()
        {
            return GetTemplate("HbmQuery - Set Parameter Value - List.cst");
        }

        internal static TextTemplate GetHbmQuery_SetParameterValueNull()
        {
            return GetTemplate("HbmQuery - Set Parameter Value Null.cst");
        }

        internal static TextTemplate GetHbmQuery_SetParameterValue()
        {
            return GetTemplate("HbmQuery - Set Parameter Value.cst");
        }

        internal static TextTemplate GetHbmQuery_Sort()
        {
            return GetTemplate("HbmQuery - sort.cst");
        }

        internal static TextTemplate GetHbmSessionHelper()
        {
            return GetTemplate("HbmSessionHelper.cst");
        }

        internal static TextTemplate GetHttpRequestModule()
        {
            return GetTemplate("HttpRequestModule.cst");
        }

        internal static TextTemplate GetInnerEnum()
        {
            // CsInnerEnum.Generate fills this template's name and values placeholders.
            return GetTemplate("InnerEnum.cst");
        }

        internal static TextTemplate GetInnerEnumValue()
        {
            return GetTemplate("InnerEnumValue.cst");
        }

        internal static TextTemplate GetMethod()
        {
            return GetTemplate("Method.cst");
        }

        internal static TextTemplate GetMethodBody_Count()
        {
            return GetTemplate("MethodBody - Count.cst");
        }

        internal static TextTemplate GetMethodBody_DeleteEntityById()
        {
            return GetTemplate("MethodBody - Delete Entity By ID.cst");
        }

        internal static TextTemplate GetMethodBody_DeleteEntity()
        {
            return GetTemplate("MethodBody - Delete Entity.cst");
        }

        internal static TextTemplate GetMethodBody_InsertEntity_InitialiserRefClass()
        {
            return GetTemplate("MethodBody - Insert Entity - Initialiser RefClass.cst");
        }

        internal static TextTemplate GetMethodBody_InsertEntity_Initialiser()
        {
            return GetTemplate("MethodBody - Insert Entity - Initialiser.cst");
        }

        internal static TextTemplate GetMethodBody_InsertEntity()
        {
            return GetTemplate("MethodBody - Insert Entity.cst");
        }

        internal static TextTemplate GetMethodBody_UpdateEntity_PropertySetterRefClass()
        {
            return GetTemplate("MethodBody - Update Entity - Property Setter RefClass.cst");
        }

        internal static TextTemplate GetMethodBody_UpdateEntity_PropertySetter()
        {
            return GetTemplate("MethodBody - Update Entity - Property Setter.cst");
        }

        internal static TextTemplate GetMethodBody_UpdateEntity()
        {
            return GetTemplate("MethodBody - Update Entity.cst");
        }

        internal static TextTemplate GetMethodBody_SaveEntity()
        {
            return GetTemplate("MethodBody - Save Entity.cst");
        }

        internal static TextTemplate GetParameter()
        {
            return GetTemplate("Parameter.cst");
        }

        internal static TextTemplate GetProject()
        {
            // CsProject.Generate fills outputType, rootNameSpace, assemblyName, itemGroupItems,
            // projectFile and generatorPath. It writes the result only when no project file exists
            // yet.
            return GetTemplate("Project.cst");
        }

        internal static TextTemplate GetProjectItemGroupItem()
        {
            return GetTemplate("Project - ItemGroupItem.cst");
        }

        internal static TextTemplate GetProjectItemGroupAssemblyReference()
        {
            return GetTemplate("Project - ItemGroup Assembly Reference.cst");
        }

        internal static TextTemplate GetPropertyRefClassID()
        {
            return GetTemplate("Property RefClassID.cst");
        }

        internal static TextTemplate GetProperty()
        {
            return GetTemplate("Property.cst");
        }

        internal static TextTemplate GetUsing()
        {
            return GetTemplate("Using.cst");
        }

        /// <summary>
        /// The argument is the template's file name exactly as stored, with spaces, case and
        /// extension, because it becomes part of the resource name.
        /// </summary>
        private static TextTemplate GetTemplate(string name)
        {
            // The resource name is "Templates." plus the file name. For example, GetMethod looks
            // up "Templates.Method.cst" and GetMethodBody_Count looks up "Templates.MethodBody -
            // Count.cst".
            return TextTemplate.GetFromContent(IO.GetEmbedResTextFromCalAsm("Templates." + name));
        }
    }
}

namespace Seltelix.Properties
{
    /// <summary>
    /// ローカライズされた文字列のリソース
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Seltelix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string PathWork
        {
            get { return ResourceManager.GetString("PathWork", resourceCulture); }
        }

        internal static string InvalidOptionOrder
        {
            get { return ResourceManager.GetString("InvalidOptionOrder", resourceCulture); }
        }

        internal static string InvalidPrinterOption
        {
            get { return ResourceManager.GetString("InvalidPrinterOption", resourceCulture); }
        }

        internal static string InvalidFile
        {
            get { return ResourceManager.GetString("InvalidFile", resourceCulture); }
        }

        internal static string ExpectedItiproFileName
        {
            get { return ResourceManager.GetString("ExpectedItiproFileName", resourceCulture); }
        }

        internal static string ExpectedBoolValue
        {
            get { return ResourceManager.GetString("ExpectedBoolValue", resourceCulture); }
        }

        internal static string InvalidPrintCopies
        {
            get { return ResourceManager.GetString("InvalidPrintCopies", resourceCulture); }
        }

        internal static string InvalidOption
        {
            get { return ResourceManager.GetString("InvalidOption", resourceCulture); }
        }

        internal static string FileNoFile
        {
            get { return ResourceManager.GetString("FileNoFile", resourceCulture); }
        }

        internal static string FileOpenError0
        {
            get { return ResourceManager.GetString("FileOpenError0", resourceCulture); }
        }

        internal static string InvalidSheetCount
        {
            get { return ResourceManager.GetString("InvalidSheetCount", resourceCulture); }
        }

        internal static string InvalidInputRows
        {
            get { return ResourceManager.GetString("InvalidInputRows", resourceCulture); }
        }

        internal static string NoPrinter
        {
            get { return ResourceManager.GetString("NoPrinter", resourceCulture); }
        }

        internal static string InvalidFontSizeRange
        {
            get { return ResourceManager.GetString("InvalidFontSizeRange", resourceCulture); }
        }

        internal static string InvalidNumberValue
        {
            get { return ResourceManager.GetString("InvalidNumberValue", resourceCulture); }
        }

        internal static string InvalidFormula
        {
            get { return ResourceManager.GetString("InvalidFormula", resourceCulture); }
        }
    }
}

/*
 * Restricts the types a binary deserializer may create while reading a label file. Each requested
 * name is resolved together with its assembly name. It is accepted only if it is an array of
 * accepted elements, or one of the listed generic collections whose type arguments are all
 * accepted. It is also accepted if it comes from one of the two listed assemblies, is a primitive,
 * or is one of the listed framework types. Anything else, including a name that does not resolve,
 * throws a SerializationException and stops the load.
 */
using System;
using System.Runtime.Serialization;

namespace Seltelix.Objects
{
    /// <summary>
    /// ラベルファイルを読むときの型の制限: ラベルが保存する型 (このプログラムと表の型、
    /// その一覧と辞書、画像・色・座標の値) のほかは作らない
    /// </summary>
    public class ItiDocumentBinder : SerializationBinder
    {
        private static readonly string[] s_szGenericTypes =
        {
            "System.Collections.Generic.List`1",
            "System.Collections.Generic.Dictionary`2",
            "System.Collections.Generic.KeyValuePair`2",
            "System.Collections.Generic.GenericEqualityComparer`1",
        };

        private static readonly string[] s_szTypes =
        {
            "System.String",
            "System.OrdinalComparer",
            "System.Drawing.Bitmap",
            "System.Drawing.Color",
            "System.Drawing.FontStyle",
            "System.Drawing.PointF",
            "System.Drawing.RectangleF",
            "System.Drawing.SizeF",
            "System.Drawing.Printing.PaperSize",
            "System.Drawing.Printing.PaperKind",
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsLabelType(type))
            {
                throw new SerializationException(typeName + " はラベルファイルの型ではありません。");
            }
            return type;
        }

        private static bool IsLabelType(Type type)
        {
            if (type.IsArray)
            {
                return IsLabelType(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                // Example: List<ItiDrawObject> passes because List`1 is listed and its argument
                // comes from the Seltelix assembly, while List<object> fails on its argument.
                return Array.IndexOf(s_szGenericTypes, type.GetGenericTypeDefinition().FullName) >= 0
                    && Array.TrueForAll(type.GetGenericArguments(), IsLabelType);
            }
            string strAssembly = type.Assembly.GetName().Name;
            return strAssembly == "Seltelix" || strAssembly == "FarPoint.Win.Spread"
                || type.IsPrimitive || Array.IndexOf(s_szTypes, type.FullName) >= 0;
        }
    }
}

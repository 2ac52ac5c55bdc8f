/*
 * Generates C# constructors inside a class through the EnvDTE code model.
 * GenerateConstructorsFromSuperclass copies each base-class constructor whose parameter type list
 * the derived class lacks, and chains it with base(...). HasConstructor does that type-list
 * comparison. GenerateConstructorFromDataMembers adds one constructor whose parameters are the
 * chosen fields and properties, then writes this.member = parameter assignments as raw text into
 * its body. ExtractDataMembers and ToDataMemberVisibility supply the instance members and access
 * levels that the view model wraps for selection.
 */
namespace Comet.Infrastructure {
    using System;
    using System.Linq;
    using EnvDTE;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Pairs a class's settable properties with its fields. The sequences are stored as passed, so
    /// deferred queries from ExtractDataMembers re-read the class members each time they are
    /// enumerated.
    /// </summary>
    public class ExtractedDataMembers {
        public IEnumerable<CodeProperty> Properties { get; private set; }
        public IEnumerable<CodeVariable> Fields { get; private set; }

        public ExtractedDataMembers(IEnumerable<CodeProperty> properties, IEnumerable<CodeVariable> fields)
        {
            if (properties == null)
                throw new ArgumentNullException("properties");

            if (fields == null)
                throw new ArgumentNullException("fields");
            
            Properties = properties;
            Fields = fields;
        }
    }

    public static class CometUtils {
        /// <summary>
        /// Each new constructor is public, takes the base constructor's parameter names and types,
        /// and ends its signature with a base(...) call that passes them through.
        /// </summary>
        public static void GenerateConstructorsFromSuperclass(CodeClass derivedClass) {

            //Obtain top constructor from class
            var allBaseConstructors = derivedClass.Members.OfType<CodeFunction>()
                .Where(x => x.FunctionKind == vsCMFunction.vsCMFunctionConstructor);

            // The last existing constructor is the insertion position, so new constructors land
            // after it. With none, 0 is passed instead, which the code model takes as the start of
            // the class.
            var topConstructor = allBaseConstructors.LastOrDefault();
            
            // Only bases that are classes are walked, so implemented interfaces contribute
            // nothing.
            foreach (CodeClass baseClass in derivedClass.Bases.OfType<CodeClass>()) 
                foreach (CodeFunction baseConstructor in baseClass.Members.OfType<CodeFunction>().Where(x => x.FunctionKind.Equals(vsCMFunction.vsCMFunctionConstructor))) {
                    // Constructors added earlier in this loop are already members, so a signature
                    // offered by two bases is generated once.
                    bool hasAlreadyTheConstructor = HasConstructor(derivedClass, baseConstructor);
                    
                    if (!hasAlreadyTheConstructor) {
                        //Add new Constructor
                        CodeFunction newConstructor = derivedClass.AddFunction(derivedClass.Name, 
                            vsCMFunction.vsCMFunctionConstructor, vsCMTypeRef.vsCMTypeRefVoid, topConstructor ?? (object)0, vsCMAccess.vsCMAccessPublic, null);
                        
                        //Add its Params and Append any generalization/specialization
                        int i = 0;
                        var argsString = new StringBuilder();
                        foreach (CodeParameter param in baseConstructor.Parameters) {
                            newConstructor.AddParameter(param.Name, param.Type, i); 
                            // Builds the base argument list, so parameters a, b, c give "a, b, c".
                            // The comma is skipped after the last one.
                            argsString.Append(param.Name); if (i < baseConstructor.Parameters.Count - 1) argsString.Append(", ");
                            i++;
                        }
                        
                        //Insert interception
                        EditPoint ep = newConstructor.StartPoint.CreateEditPoint();
                        // Moves to the end of the constructor's first line, just past the
                        // signature's closing parenthesis, before the body.
                        ep.MoveToLineAndOffset(ep.Line, ep.LineLength + 1);

                        // For example, this inserts " : base(a, b)" after the parameter list.
                        ep.Insert(" : base(" + argsString + ")");

                        // The next generated constructor goes after this one, so the output keeps
                        // the base-class order.
                        topConstructor = newConstructor;
                    }
                }
        }
        
        /// <summary>
        /// Adds one public constructor whose parameters follow dataMembers in order. The body gets
        /// one assignment per member, indented four spaces past the opening brace column.
        /// </summary>
        public static void GenerateConstructorFromDataMembers(CodeClass codeClass, IEnumerable<CodeElement> dataMembers)
        {
            CodeFunction topConstructor = codeClass.Members.OfType<CodeFunction>()
                .Where(x => x.FunctionKind == vsCMFunction.vsCMFunctionConstructor)
                .LastOrDefault();

            CodeFunction constructor = codeClass.AddFunction(codeClass.Name,
                vsCMFunction.vsCMFunctionConstructor, vsCMTypeRef.vsCMTypeRefVoid, topConstructor ?? (object)0, vsCMAccess.vsCMAccessPublic, null);
            
            int i = 0;
            string name;
            CodeTypeRef typeRef;
            
            // Fields and properties both give a parameter name from BeautifyParameterName and the
            // member's declared type.
            foreach (CodeElement param in dataMembers) {
                name = null; typeRef = null;
                
                if (param as CodeVariable != null) {
                    CodeVariable codeVariable = param as CodeVariable;
                    name = BeautifyParameterName(codeVariable.Name);
                    typeRef = codeVariable.Type;
                }

                if (param as CodeProperty != null) {
                    CodeProperty codeProperty = param as CodeProperty;
                    name = BeautifyParameterName(codeProperty.Name);
                    typeRef = codeProperty.Type;
                }
                
                // Position i keeps parameter order equal to the order of dataMembers, which the
                // assignment loop below relies on.
                constructor.AddParameter(name, typeRef, i);
                i++;
            }
            
            // Hard-coded Auto-Identation -- Does not work with the code formatting settings.
                        
            EditPoint ep = 
                constructor.GetStartPoint(vsCMPart.vsCMPartWholeWithAttributes).CreateEditPoint();
            
            // Reads the full text of the new constructor so the first '{' can be located as an
            // offset from its start.
            string methodText = ep.GetText(constructor.GetEndPoint(vsCMPart.vsCMPartWholeWithAttributes));

            int openBracketIndex = methodText.IndexOf('{');
            ep.MoveToAbsoluteOffset(ep.AbsoluteCharOffset + openBracketIndex); //Go to that IndexChar Point

            //Zone where we do our work
            int lineStartOffset = ep.LineCharOffset + 4; //Standard Four Spaces Identation
            // Step just past the '{' so each insert goes at the top of the body.
            ep.MoveToAbsoluteOffset(ep.AbsoluteCharOffset + 1); 
            
            // itarate in step so the Parameters and Data Members list is the same order
            constructor.Parameters.GetEnumerator().Reset();

            // The edit point moves past each insert, so walking parameters and members from the
            // start leaves the assignments in parameter order.
            i = 0;
            foreach (CodeParameter param in constructor.Parameters.OfType<CodeParameter>()) {
                // The i-th parameter pairs with the i-th data member. This holds because
                // parameters were added at positions 0, 1, 2 in the same order.
                CodeElement element = dataMembers.ElementAt(i);

                ep.PadToColumn(lineStartOffset); //Identation
                // For example, field m_Count with parameter count produces "this.m_Count =
                // count;".
                string insertText = "this." + element.Name + " = " + param.Name + ";";
                ep.Insert(insertText + "\r\n");
                
                 i++;
            }
        }

        /// <summary>
        /// Removes every "m_" occurrence and lower-cases only the first character. "m_Count"
        /// becomes "count", and "Name" becomes "name". An empty result makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string BeautifyParameterName (string name) {
            string tempParamName = name.Replace ("m_", "");
            string paramName = tempParamName.Substring (0, 1).ToLower ();
            if (tempParamName.Length > 1) paramName += tempParamName.Substring (1, tempParamName.Length - 1);
            tempParamName = paramName;
            return tempParamName;
        }
        
        /// <summary>
        /// Returns true when any constructor of codeClass has the same parameter count and the same
        /// full type names in the same order. Parameter names are ignored. With zero parameters the
        /// inner loop never runs, so any parameterless constructor matches.
        /// </summary>
        public static bool HasConstructor(CodeClass codeClass, CodeFunction constructor) {
            bool result = false;
            
            var allConstructors =
                from CodeFunction function in codeClass.Members.OfType<CodeFunction>().Where(x => x.FunctionKind == vsCMFunction.vsCMFunctionConstructor)
                select function;

            foreach (CodeFunction otherConstructor in allConstructors) {
                if (constructor.Parameters.Count == otherConstructor.Parameters.Count) {
                    result = true;
                    var constEnumerator = constructor.Parameters.GetEnumerator(); var otherConstEnumerator = otherConstructor.Parameters.GetEnumerator();

                    for (int i = 0; i < constructor.Parameters.Count; i++) {
                        constEnumerator.MoveNext(); otherConstEnumerator.MoveNext();
                        var param = constEnumerator.Current as CodeParameter; var otherParam = otherConstEnumerator.Current as CodeParameter;

                        if (param.Type.AsFullName != otherParam.Type.AsFullName) {
                            // A type mismatch rejects this candidate. Both enumerators are reset
                            // before the next candidate is compared.
                            result = false; constEnumerator.Reset(); otherConstEnumerator.Reset();
                            break;
                        }
                    }
                    constEnumerator.Reset(); otherConstEnumerator.Reset();

                    // Stops at the first constructor that matched every parameter type.
                    if (result) break;
                }               
            }
            
            return result;
        }

        /// <summary>
        /// Project access maps to internal. Any other access value, such as a combined one, throws
        /// ArgumentException.
        /// </summary>
        public static DataMemberVisibility ToDataMemberVisibility (vsCMAccess vsCMAccess) {
            switch (vsCMAccess) {
                case vsCMAccess.vsCMAccessPublic:
                    return DataMemberVisibility.PublicAccess;
                case vsCMAccess.vsCMAccessProtected:
                    return DataMemberVisibility.ProtectedAccess;
                case vsCMAccess.vsCMAccessProject:
                    return DataMemberVisibility.InternalAccess;
                case vsCMAccess.vsCMAccessPrivate:
                    return DataMemberVisibility.PrivateAccess;
                default:
                    throw new ArgumentException("This type of access is not supported: " + vsCMAccess.ToString());
            }
        }

        /// <summary>
        /// Keeps only instance fields, and only properties with a setter that is not static.
        /// Read-only properties are therefore excluded.
        /// </summary>
        public static ExtractedDataMembers ExtractDataMembers (CodeClass codeClass) {
            IEnumerable<CodeVariable> fields = codeClass.Members.OfType<CodeVariable>().Where(x => (x.IsShared == false));
            
            IEnumerable<CodeProperty> properties =
                codeClass.Members.OfType<CodeProperty>().Where(x => (x.Setter != null) && (x.Setter.IsShared == false));
            
            ExtractedDataMembers dataMembers = new ExtractedDataMembers(properties, fields);

            return dataMembers;
        }
    }
}

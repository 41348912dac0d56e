/*
 * Carries the outcome of a form email call as a COM-visible data contract: a result code, a
 * message, and an untyped result object.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    [ComVisible(true)]
    [DataContract]
    public class FormEmailInterfaceResult
    {
        [DataMember]
        public string ResultMessage { get; set; }
        [DataMember]
        public FormEmailInterfaceResultCode ResultCode { get; set; }
        [DataMember]
        public object Result { get; set; }
    }
}

/*
 * Adds a lazily built placeholder instance with ccid 0, and equality that compares only ccid.
 */
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.DataTypes.Entities
{
    public partial class ContractClass
    {
        private static ContractClass _noContractClass;

        /// <summary>
        /// Built on first read with Messages.None as its description; every later read returns that
        /// same instance.
        /// </summary>
        public static ContractClass NoContractClass
        {
            get
            {
                if (_noContractClass == null)
                {
                    _noContractClass = new ContractClass { ccid = 0, ccDescr = Messages.None };
                }
                return _noContractClass;
            }
        }

        /// <summary>
        /// Instances with the same ccid are equal whatever their descriptions; null or any other
        /// type is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ContractClass))
            {
                return false;
            }
            return ccid == (obj as ContractClass).ccid;
        }
    }
}

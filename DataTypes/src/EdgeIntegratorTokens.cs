/*
 * Holds each integrator's token as a public string constant and exposes a name-to-token dictionary
 * built from those constants by reflection. The dictionary is created on first use by any of the
 * three public methods and then reused, so a new public const added to the class shows up in the
 * lookups with no further code. Lookups in either direction return an empty string when nothing
 * matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dorvolor.DataTypes
{
    public static class EdgeIntegratorTokens
    {
        public const string DemandForce = "demandforce-integrator-token";
        public const string DemandForceTestKey = "demandforce-test-integrator-token";

        public const string OrthoSesame = "orthosesame-integrator-token";
        public const string OrthoSesameTestKey = "orthosesame-test-integrator-token";

        public const string TeleVox = "televox-integrator-token";
        public const string TeleVoxTestKey = "televox-test-integrator-token";

        public const string bLink = "blink-integrator-token";
        public const string bLinkTestKey = "blink-test-integrator-token";

        public const string EdgeMobile = "edgemobile-integrator-token";
        public const string PracticeConnect = "practiceconnect-integrator-token";
        public const string EdgeAnimationsMobile = "edgeanimationsmobile-integrator-token";

        public const string Gaidge = "gaidge-integrator-token";
        public const string GaidgeTesting = "gaidge-test-integrator-token";

        public const string Dentma = "dentma-integrator-token";
        public const string DentmaTesting = "dentma-test-integrator-token";

        /// <summary>
        /// Maps constant field name to its lowercased value, for example "TeleVox" to
        /// "televox-integrator-token"; null until CreateIntegratorList first runs.
        /// </summary>
        private static Dictionary<string, string> _integratorList;
        public static Dictionary<string, string> GetIntegratorTokenList()
        {
            if (_integratorList == null)
                CreateIntegratorList();

            return _integratorList;
        }

        public static string GetIntegratorNameByIntegratorToken(string integratorToken)
        {
            if (_integratorList == null)
                CreateIntegratorList();

            // Token matching is exact and case-sensitive against the lowercased values, so a
            // mixed-case token yields an empty string.
            if (!_integratorList.ContainsValue(integratorToken))
                return string.Empty;

            // ContainsValue has already shown that a match exists, so First cannot throw here.
            var integrator = _integratorList.First(vp => vp.Value == integratorToken);
            return integrator.Key;
        }

        public static string GetIntegratorTokenByIntegratorName(string integratorName)
        {
            if (_integratorList == null)
                CreateIntegratorList();

            if (!_integratorList.ContainsKey(integratorName))
                return string.Empty;

            return _integratorList[integratorName];
        }

        private static void CreateIntegratorList()
        {
            _integratorList = new Dictionary<string, string>();

            FieldInfo[] fields = typeof(EdgeIntegratorTokens).GetFields( BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy );

            foreach ( FieldInfo fieldInfo in fields )
            {
                // IsLiteral together with !IsInitOnly keeps only const fields, so static readonly
                // fields and the private cache field never enter the map.
                if ( fieldInfo != null && fieldInfo.IsLiteral && !fieldInfo.IsInitOnly )
                {
                    _integratorList[fieldInfo.Name] = fieldInfo.GetValue( null ).ToString().ToLower();
                }
            }
        }
    }
}

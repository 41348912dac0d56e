using System.Data.Objects.DataClasses;
using System.Data.Objects;
using System;
using System.Collections.Generic;
using System.Data;
namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// Entidad que representa una entrada en la Master '[ColorTheme]'
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "DorvolorMasterModel", Name = "ColorTheme")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class ColorTheme : EntityObject, IEntityStateTracking
    {
        #region Primitive Properties

        /// <summary>
        /// Se define solo para poder determinar si es necesario registrar un cambio de
        /// estado cuando se modifica el ID. Cuando se intenta modificar un valor de una
        /// entidad que se encuentra relacionada con otra, Entity Framework hace el cambio,
        /// pero no registra el cambio de estado (Added, Modified, etc)
        /// </summary>
        private int _crid;

        private string _crName;

        #endregion Primitive Properties

        /// <summary>
        /// Se utiliza para crear una nueva entidad cuando se requiere.
        /// La entidad devuelta, no se adiciona al contexto, pero contiene todas las propiedades
        /// requeridas.
        /// </summary>
        /// <returns>Una entidad inicializada con valores por default</returns>
        public static ColorTheme CreateColorTheme(int crid, string crName)
        {
            // Returned without being attached to a context, so it is not saved until someone adds
            // it.
            return new ColorTheme()
            {
                crid = crid,
                crName = crName,
            };
        }

        #region Complex Properties

        /// <summary>
        /// Identificador numérico de Tema de Color - Clave Primaria [in]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int crid
        {
            get
            {
                return _crid;
            }
            set
            {
                // The key raises change events only when the value actually differs.
                if (_crid != value)
                {
                    this.ReportPropertyChanging("crid");
                    _crid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("crid");
                }
            }
        }

        /// <summary>
        /// Descripción del Tema de Color
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string crName
        {
            get
            {
                return _crName;
            }
            set
            {
                this.ReportPropertyChanging("crName");
                // False makes null throw, so every theme needs a name.
                _crName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("crName");
            }
        }

        #endregion Complex Properties

        #region Navigation Properties

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_ColorThemeDetail_ColorTheme", "ColorThemeDetail")]
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.SoapIgnore]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityCollection<ColorThemeDetail> ColorThemeDetails
        {
            get
            {
                // These are the ordered palette colours of the theme; their order is carried by
                // each detail's ceOrder, not by this collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ColorThemeDetail>("DorvolorMasterModel.FK_ColorThemeDetail_ColorTheme", "ColorThemeDetail");
            }
            set
            {
                // A null assignment keeps the current collection instead of clearing it.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ColorThemeDetail>("DorvolorMasterModel.FK_ColorThemeDetail_ColorTheme", "ColorThemeDetail", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TxStyles_ColorTheme", "TxStyles")]
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.SoapIgnore]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityCollection<TxStyles> TxStyles
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TxStyles>("DorvolorMasterModel.FK_TxStyles_ColorTheme", "TxStyles");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TxStyles>("DorvolorMasterModel.FK_TxStyles_ColorTheme", "TxStyles", value);
                }
            }
        }

        #endregion Navigation Properties

        #region Estado de la entidad

        private EntityState _entityState = System.Data.EntityState.Unchanged;

        /// <summary>
        /// Estado de la entidad (Added, Deleted, Modified o Unchanged)
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Data.EntityState EntityStateTracker
        {
            get { return _entityState; }
            // Raises change notification events around the assignment, without reporting the
            // property to change tracking.
            set { this.OnPropertyChanging("EntityStateTracker"); _entityState = value; this.OnPropertyChanged("EntityStateTracker"); }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        /// <summary>
        /// Determina si dos objetos son iguales
        /// </summary>
        /// <param name="obj">Objeto contra el que se compara</param>
        /// <returns>Retorna true si lo objetos son iguales</returns>
        public override bool Equals(object obj)
        {
            // Null and objects of any other type compare unequal.
            if (!(obj is ColorTheme))
                return false;
            // Two themes are equal when their crid matches, even if their names differ;
            // GetHashCode is not overridden to match.
            return this.crid == (obj as ColorTheme).crid;
        }

        #endregion Estado de la entidad
    }
}

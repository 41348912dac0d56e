using System.Data.Objects.DataClasses;
using System.Data.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// Entidad que representa un color de la paleta de un '[ColorTheme]'
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "DorvolorMasterModel", Name = "ColorThemeDetail")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class ColorThemeDetail : EntityObject, IEntityStateTracking
    {
        #region Primitive Properties

        /// <summary>
        /// Se define solo para poder determinar si es necesario registrar un cambio de
        /// estado cuando se modifica el ID. Cuando se intenta modificar un valor de una
        /// entidad que se encuentra relacionada con otra, Entity Framework hace el cambio,
        /// pero no registra el cambio de estado (Added, Modified, etc)
        /// </summary>
        private int _ceid;

        private int _ceColor;
        private int _ceOrder;

        #endregion Primitive Properties

        /// <summary>
        /// Se utiliza para crear una nueva entidad cuando se requiere.
        /// La entidad devuelta, no se adiciona al contexto, pero contiene todas las propiedades
        /// requeridas.
        /// </summary>
        /// <returns>Una entidad inicializada con valores por default</returns>
        public static ColorThemeDetail CreateColorThemeDetail(int ceid, int ceColor, int ceOrder)
        {
            // Only the key, colour and order are set; the link to the owning theme is left empty
            // and must be assigned separately.
            return new ColorThemeDetail()
            {
                ceid = ceid,
                ceColor = ceColor,
                ceOrder = ceOrder,
            };
        }

        #region Complex Properties

        /// <summary>
        /// [FK] - Identificador numérico de Tema de Color
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ceid
        {
            get
            {
                return _ceid;
            }
            set
            {
                // The key changes, with its events, only when the value differs from the current
                // one.
                if (_ceid != value)
                {
                    this.ReportPropertyChanging("ceid");
                    _ceid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ceid");
                }
            }
        }

        /// <summary>
        /// Valor de color, generalmente en formato numérico
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ceColor
        {
            get
            {
                return _ceColor;
            }
            set
            {
                this.ReportPropertyChanging("ceColor");
                // Stored as a plain integer with no format or range check.
                _ceColor = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ceColor");
            }
        }

        /// <summary>
        /// Posicion del color en paleta
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ceOrder
        {
            get
            {
                return _ceOrder;
            }
            set
            {
                this.ReportPropertyChanging("ceOrder");
                // Gives the colour's place in the palette; nothing here prevents two details of
                // one theme from sharing an order.
                _ceOrder = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ceOrder");
            }
        }

        #endregion Complex Properties

        #region Navigation Properties

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_ColorThemeDetail_ColorTheme", "ColorTheme")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.SoapIgnore]
        public Dorvolor.DataTypes.Entities.ColorTheme ColorTheme
        {
            get
            {
                // Returns null when the reference has not been loaded or set.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.ColorTheme>("DorvolorMasterModel.FK_ColorThemeDetail_ColorTheme", "ColorTheme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.ColorTheme>("DorvolorMasterModel.FK_ColorThemeDetail_ColorTheme", "ColorTheme").Value = value;
            }
        }

        /// <summary>
        /// Hidden from designers and property grids, yet still serialized as a data member.
        /// </summary>
        [Browsable(false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Dorvolor.DataTypes.Entities.ColorTheme> ColorThemeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dorvolor.DataTypes.Entities.ColorTheme>("DorvolorMasterModel.FK_ColorThemeDetail_ColorTheme", "ColorTheme");
            }
            set
            {
                // Null is ignored, so the existing reference is not dropped by an empty
                // assignment.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dorvolor.DataTypes.Entities.ColorTheme>("DorvolorMasterModel.FK_ColorThemeDetail_ColorTheme", "ColorTheme", value);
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
        /// Null by default until a caller assigns a list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #endregion Estado de la entidad
    }
}

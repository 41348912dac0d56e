/*
 * ChairGroup is an Entity Framework entity whose scalar properties wrap private fields and call
 * ReportPropertyChanging and ReportPropertyChanged around each store, so the object context's
 * change tracking sees every edit. CreateChairGroup builds a detached instance through those same
 * setters, leaving the two nullable audit fields null. The GridColumn and GridColumnApplied
 * collections are not held in fields but looked up through the RelationshipManager under fixed
 * relationship and role names. EntityStateTracker and ChangedReferences hold a state and a change
 * list of their own, serialized with the data contract but not set anywhere in this class.
 */
using System.Data.Objects.DataClasses;
using System.Data.Objects;
using System;
using System.Collections.Generic;
using System.Data;


namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// Entidad que representa una entrada en la Master '[ChairGroup]'
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "DorvolorMasterModel", Name = "ChairGroup")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class ChairGroup : EntityObject, IEntityStateTracking
    {
        #region Primitive Properties

        /// <summary>
        /// Se define solo para poder determinar si es necesario registrar un cambio de
        /// estado cuando se modifica el ID. Cuando se intenta modificar un valor de una
        /// entidad que se encuentra relacionada con otra, Entity Framework hace el cambio,
        /// pero no registra el cambio de estado (Added, Modified, etc)
        /// </summary>
        private int _cgid;

        /// <summary>
        /// These backing fields are written only through their property setters, so each change is
        /// reported to tracking. The two Nullable fields match the columns marked IsNullable = true
        /// and stay null unless assigned.
        /// </summary>
        private int _cgOpEntryId;
        private System.DateTime _cgOpEntryDate;
        private string _cgDescr;
        private string _cgAbbr;
        private byte _cgDeleted;
        private Nullable<int> _cgOpChangedId;
        private Nullable<System.DateTime> _cgOpChangeDate;

        #endregion Primitive Properties

        /// <summary>
        /// Se utiliza para crear una nueva entidad cuando se requiere.
        /// La entidad devuelta, no se adiciona al contexto, pero contiene todas las propiedades
        /// requeridas.
        /// </summary>
        /// <returns>Una entidad inicializada con valores por default</returns>
        public static ChairGroup CreateChairGroup(int cgid, int cgOpEntryId, System.DateTime cgOpEntryDate, string cgDescr, string cgAbbr, byte cgDeleted)
        {
            // The object initializer runs each property setter, so every assignment is reported
            // just as a later edit would be. Example: with cgid = 0 the key setter reports
            // nothing, because _cgid already holds the default 0. With cgid = 5 it reports one
            // change.
            return new ChairGroup()
            {
                cgid = cgid,
                cgOpEntryId = cgOpEntryId,
                cgOpEntryDate = cgOpEntryDate,
                cgDescr = cgDescr,
                cgAbbr = cgAbbr,
                cgDeleted = cgDeleted,
            };
        }

        #region Complex Properties

        /// <summary>
        /// Identificador numérico de Grupo de Sillones - Clave Primaria [in]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int cgid
        {
            get
            {
                return _cgid;
            }
            set
            {
                // Only the key setter compares before writing, so assigning an equal key raises no
                // changing or changed report for the key.
                if (_cgid != value)
                {
                    this.ReportPropertyChanging("cgid");
                    _cgid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("cgid");
                }
            }
        }

        /// <summary>
        /// Identificador de entrada en Bitacora [in]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int cgOpEntryId
        {
            get
            {
                return _cgOpEntryId;
            }
            set
            {
                // Unlike cgid, this setter and the other scalar setters below report the change on
                // every assignment, even when the new value equals the current one.
                this.ReportPropertyChanging("cgOpEntryId");
                _cgOpEntryId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("cgOpEntryId");
            }
        }

        /// <summary>
        /// Fecha de entrada- Bitácora [in]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime cgOpEntryDate
        {
            get
            {
                return _cgOpEntryDate;
            }
            set
            {
                this.ReportPropertyChanging("cgOpEntryDate");
                _cgOpEntryDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("cgOpEntryDate");
            }
        }

        /// <summary>
        /// Descripción de grupo - Campo requerido [nv(50)]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cgDescr
        {
            get
            {
                return _cgDescr;
            }
            set
            {
                this.ReportPropertyChanging("cgDescr");
                // Passing false tells SetValidValue the column is not nullable, so assigning null
                // throws rather than storing it. cgAbbr follows the same rule.
                _cgDescr = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("cgDescr");
            }
        }

        /// <summary>
        /// Abreviatura o definición corta de grupo
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cgAbbr
        {
            get
            {
                return _cgAbbr;
            }
            set
            {
                this.ReportPropertyChanging("cgAbbr");
                _cgAbbr = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("cgAbbr");
            }
        }

        /// <summary>
        /// Identificador de eliminado [in]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte cgDeleted
        {
            get
            {
                return _cgDeleted;
            }
            set
            {
                this.ReportPropertyChanging("cgDeleted");
                _cgDeleted = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("cgDeleted");
            }
        }

        /// <summary>
        /// Identificador de Usuario que modifica o cancela el registro
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> cgOpChangedId
        {
            get
            {
                return _cgOpChangedId;
            }
            set
            {
                this.ReportPropertyChanging("cgOpChangedId");
                // The Nullable overload of SetValidValue accepts null, which matches IsNullable =
                // true on this column and on cgOpChangeDate.
                _cgOpChangedId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("cgOpChangedId");
            }
        }

        /// <summary>
        /// Fecha del último cambio o cancelación del registro
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> cgOpChangeDate
        {
            get
            {
                return _cgOpChangeDate;
            }
            set
            {
                this.ReportPropertyChanging("cgOpChangeDate");
                _cgOpChangeDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("cgOpChangeDate");
            }
        }

        #endregion Complex Properties

        #region Navigation Properties

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridColumn_ChairGroup", "GridColumn")]
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.SoapIgnore]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityCollection<GridColumn> GridColumn
        {
            get
            {
                // No list is stored on the entity; each read asks the RelationshipManager for the
                // collection. The relationship name and role must match the
                // EdmRelationshipNavigationProperty attribute above, or the lookup does not find
                // the association.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_ChairGroup", "GridColumn");
            }
            set
            {
                // A null assignment is ignored, so setting the property to null never detaches the
                // existing collection. A non-null value is handed to InitializeRelatedCollection
                // as this end of the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_ChairGroup", "GridColumn", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridColumnApplied_ChairGroup", "GridColumnApplied")]
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.SoapIgnore]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityCollection<GridColumnApplied> GridColumnApplied
        {
            get
            {
                // This works like the GridColumn property, but for the GridColumnApplied
                // association. The same null check is in the setter below.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_ChairGroup", "GridColumnApplied");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_ChairGroup", "GridColumnApplied", value);
                }
            }
        }

        #endregion Navigation Properties

        #region Estado de la entidad

        /// <summary>
        /// This field starts as Unchanged and is separate from the EntityState that Entity
        /// Framework keeps for the object. Setting it through EntityStateTracker raises no
        /// property-change events and is not reported to tracking, unlike the setters in ColorTheme
        /// and ColorThemeDetail.
        /// </summary>
        private EntityState _entityState = System.Data.EntityState.Unchanged;

        /// <summary>
        /// Estado de la entidad (Added, Deleted, Modified o Unchanged)
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Data.EntityState EntityStateTracker
        {
            get { return _entityState; }
            set { _entityState = value; }
        }

        /// <summary>
        /// This list has no initializer, so it stays null until a caller assigns one, and readers
        /// must check for null before adding to it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #endregion Estado de la entidad
    }
}

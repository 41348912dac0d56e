using System.Data.Objects.DataClasses;
using System.Data.Objects;
using System;
using System.Collections.Generic;
using System.Data;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// Entidad que representa una entrada en la tabla de CLASS de tipos de Tratamiento, la cual coresponde a la
    /// tabla 'dbo.PrClass' del sistema controlMed
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "DorvolorMasterModel", Name = "Class")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class Class : EntityObject, IEntityStateTracking
    {
        #region Primitive Properties

        private int _clid;
        private string _clDescr;
        private int _clEmptyForeColor;
        private int _clEmptyBackColor;
        private byte _clInactive;
        private string _clEmptyCell;
        private int _clLength;
        private int _clChairSpan;

        #endregion Primitive Properties

        /// <summary>
        /// Se utiliza para crear una nueva entidad cuando se requiere.
        /// La entidad devuelta, no se adiciona al contexto, pero contiene todas las propiedades
        /// requeridas.
        /// </summary>
        /// <returns>Una entidad inicializada con valores por default</returns>
        public static Class CreateClass(int clid, string clDescr, int clEmptyForeColor, int clEmptyBackColor, byte clInactive, int clLength, int clChairSpan)
        {
            // The object is not attached to any context, and clEmptyCell stays null because the
            // factory takes no value for it.
            return new Class()
            {
                clid = clid,
                clDescr = clDescr,
                clEmptyForeColor = clEmptyForeColor,
                clEmptyBackColor = clEmptyBackColor,
                clInactive = clInactive,
                clLength = clLength,
                clChairSpan = clChairSpan
            };
        }

        #region Complex Properties

        /// <summary>
        /// Identificador  (ChairGroup, Class, ect) - Clave primaria [in]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int clid
        {
            get
            {
                return _clid;
            }
            set
            {
                // Assigning the same id does nothing, so the key is not reported as changed
                // without need.
                if (_clid != value)
                {
                    this.ReportPropertyChanging("clid");
                    _clid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("clid");
                }
            }
        }

        /// <summary>
        /// Descripción de la clase de tratamiento. Campo Requerido. [nv(50)]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string clDescr
        {
            get
            {
                return _clDescr;
            }
            set
            {
                this.ReportPropertyChanging("clDescr");
                // False means null throws; the description is a required field.
                _clDescr = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("clDescr");
            }
        }

        /// <summary>
        /// Color de letra para las celdas vacias en el Mapa de Sillones [in]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int clEmptyForeColor
        {
            get
            {
                return _clEmptyForeColor;
            }
            set
            {
                this.ReportPropertyChanging("clEmptyForeColor");
                // The colour is kept as a plain integer; no range or format is checked here.
                _clEmptyForeColor = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("clEmptyForeColor");
            }
        }

        /// <summary>
        /// Color de fondo para las celdas vacias en el Mapa de sillones [in]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int clEmptyBackColor
        {
            get
            {
                return _clEmptyBackColor;
            }
            set
            {
                this.ReportPropertyChanging("clEmptyBackColor");
                _clEmptyBackColor = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("clEmptyBackColor");
            }
        }

        /// <summary>
        /// Byte flag where 0 means active; IsInactive treats only 1 as inactive.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte clInactive
        {
            get
            {
                return _clInactive;
            }
            set
            {
                this.ReportPropertyChanging("clInactive");
                _clInactive = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("clInactive");
            }
        }

        /// <summary>
        /// Texto mostrado en las celdas vacias [nv(50)]
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string clEmptyCell
        {
            get
            {
                return _clEmptyCell;
            }
            set
            {
                this.ReportPropertyChanging("clEmptyCell");
                // True lets null through, since this column is nullable and an empty cell may show
                // no text.
                _clEmptyCell = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("clEmptyCell");
            }
        }

        /// <summary>
        /// Indica los minutos de este tipo de tratamiento
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int clLength
        {
            get
            {
                return _clLength;
            }
            set
            {
                this.ReportPropertyChanging("clLength");
                // Length of the treatment in minutes; zero or negative values are not rejected
                // here.
                _clLength = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("clLength");
            }
        }

        /// <summary>
        /// Indica cuantos sillones consume para este tipo de tratamiento.
        /// Debe ser igual o mayor a 1;
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int clChairSpan
        {
            get
            {
                return _clChairSpan;
            }
            set
            {
                // The rule that this be at least 1 is not enforced by the setter.
                this.ReportPropertyChanging("clChairSpan");
                _clChairSpan = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("clChairSpan");
            }
        }

        #endregion Complex Properties

        #region Navigation Properties

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "Procedures2Class", "Procedures")]
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.SoapIgnore]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityCollection<Procedure> Procedures
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedure>("DorvolorMasterModel.Procedures2Class", "Procedures");
            }
            set
            {
                // Null is ignored so that an existing related collection is not replaced by
                // nothing.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedure>("DorvolorMasterModel.Procedures2Class", "Procedures", value);
                }
            }
        }

        /// <summary>
        /// Retorna la descripción seguida de entre parentesis es estado 'Inactive' o 'Active'
        /// </summary>
        public string DescriptionAndStatus
        {
            get
            {
                // Any non-zero value, not only 1, shows the Inactive label, while IsInactive
                // returns true only for 1.
                if (clInactive == 0)
                    return string.Format("{0} ({1})", clDescr, DataTypes.Messages.Active);
                else
                    return string.Format("{0} ({1})", clDescr, DataTypes.Messages.Inactive);
            }
        }

        /// <summary>
        /// Retorna el booleano si el campo 'clInactive' es igual a 1 y Setea el campo 'clInactive'
        /// si lo envias true lo seta a 1 sino lo envias a 0
        /// </summary>
        public bool IsInactive
        {
            get
            {
                return clInactive == 1;
            }
            set
            {
                // Writes through clInactive, so the change is reported to the context like any
                // other property change.
                if (value)
                    clInactive = 1;
                else
                    clInactive = 0;
            }
        }

        #endregion Navigation Properties

        #region Estado de la entidad

        /// <summary>
        /// New instances begin as Unchanged; the caller must set the right state before sending
        /// them.
        /// </summary>
        private EntityState _entityState = System.Data.EntityState.Unchanged;

        /// <summary>
        /// Estado de la entidad (Added, Deleted, Modified o Unchanged)
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Data.EntityState EntityStateTracker
        {
            get { return _entityState; }
            // Setting the state raises no change events in this class.
            set { _entityState = value; }
        }

        /// <summary>
        /// Null by default; callers must create the list before adding references.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #endregion Estado de la entidad
    }
}

/*
 * Holds one 32-tooth chart together with its elastics, spacers, TADs and elastic wear settings,
 * and keeps them consistent as the chart is edited. Charts are built either from a database row by
 * Create or blank by CreateDefault, and display numbers are only filled in when NumberingType is
 * assigned after Teeth exists. Edits to teeth go through Tooth's property setters, so each change
 * also updates that tooth's ChangeDescription and raises its PropertyChanged events. The chart
 * type acts as a filter: changing it, or applying a dentition preset, runs Validate, which turns
 * disallowed teeth missing and drops elastics attached to them.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.SqlClient;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes
{
    public class ToothChart : INotifyPropertyChanged
    {
        /// <summary>
        /// Determines how teeth are numbered.
        /// </summary>
        protected ToothNumberingType _numberingType;
        /// <summary>
        /// Determines if this chart is primary only, adult only, or both.
        /// </summary>
        protected ToothChartType _chartType;
        /// <summary>
        /// Elastic wear for the left side; Create only assigns it when the stored column is not
        /// DBNull.
        /// </summary>
        protected ElasticWearType _leftWearType;
        protected ElasticWearType _rightWearType;
        /// <summary>
        /// The list of elastic pairs (indicated as tooth id pairs) to be
        /// drawn with elastics between teeth on the elastic chart drawing.
        /// </summary>
        protected List<ElasticPair> _elastics;
        /// <summary>
        /// You should have (ToothCount - 2) spacers for every chart, since spacers
        /// each spacer lies between two teeth.
        /// </summary>
        protected List<ToothSpacer> _spacers;
        /// <summary>
        /// There will be (ToothCount + 2) number of TADs, since there is one TAD possible
        /// before and after each tooth in the arch. There are also two possible TADs
        /// without a tooth in the back of the cast.
        /// </summary>
        protected List<Tad> _tads;
         
        /// <summary>
        /// Display numbering scheme; assigning it is what computes every tooth's Number and
        /// NumberFull.
        /// </summary>
        public ToothNumberingType NumberingType
        {
            get { return _numberingType; }
            set 
            { 
                if (value != _numberingType) 
                {
                    _numberingType = value;
                    NotifyPropertyChanged("NumberingType");
                }

                // Numbers are recalculated on every assignment, even an unchanged value, but only
                // once Teeth has been set, so callers must assign this after the teeth are loaded.
                if(Teeth != null)
                    CalculateToothNumbers();
            }
        }

        /// <summary>
        /// Chooses a scheme per tooth from NumberingType; any value that is neither an FDI nor a
        /// Palmer variant falls through to universal numbering.
        /// </summary>
        private void CalculateToothNumbers()
        {
            foreach (Tooth t in Teeth)
            {
                if ((NumberingType == ToothNumberingType.FdiNotation) 
                    || (NumberingType == ToothNumberingType.FdiNotationExtractOnly))
                    t.Number = GetFdiNotation(t);

                else if ((NumberingType == ToothNumberingType.PalmerNotation) 
                    || (NumberingType == ToothNumberingType.PalmerNotationExtractOnly))
                    t.Number = GetPalmerNotation(t);
                
                else
                    t.Number = GetUniversalNumber(t);

                // Only plain Palmer adds a quadrant prefix, from IsTop and IsRight; for example
                // tooth 3 (an adult) gets Number "6" and NumberFull "UR6". The extract-only Palmer
                // variant keeps the bare number.
                if (NumberingType == ToothNumberingType.PalmerNotation)
                    t.NumberFull = (t.IsTop ? "U" : "L") + (t.IsRight ? "R" : "L") + t.Number;
                else
                    t.NumberFull = t.Number; ;
            }
        }

        /// <summary>
        /// Returns a letter for primary teeth (or any tooth on a primary-only chart) and the Id as
        /// text otherwise.
        /// </summary>
        private string GetUniversalNumber(Tooth tooth)
        {
            if (tooth.Type == ToothType.Primary || ChartType == ToothChartType.PrimaryOnly)
            {
                // Indexed by Id - 1, so ids 4 to 13 map to A to J and ids 20 to 29 map to K to T,
                // the same ranges Tooth.IsPrimaryAllowed accepts; other ids give "?".
                var letters = "???ABCDEFGHIJ??????KLMNOPQRST???";
                return letters[tooth.Id - 1].ToString();
            }

            return tooth.Id.ToString();
        }

        /// <summary>
        /// Builds a two-digit number of quadrant times ten plus position within the quadrant.
        /// </summary>
        public string GetFdiNotation(Tooth tooth)
        {

            // Each block of eight ids is one quadrant; adjustedId is the 1-based position inside
            // it, e.g. Id 9 gives quadrant 2, position 1, so "21".
            var quadrant = ((tooth.Id - 1) / 8) + 1;
            var adjustedId = ((tooth.Id - 1) % 8) + 1;

            // Quadrants 1 and 3 run in the opposite direction, so the position is mirrored: Id 1
            // gives 9 - 1 = 8, so "18", and Id 17 gives "38".
            if (quadrant == 1 || quadrant == 3)
                adjustedId = (9 - adjustedId);

            // Primary teeth shift to quadrants 5 to 8, so a primary Id 4 gives quadrant 5,
            // position 9 - 4 = 5, so "55".
            if (tooth.Type == ToothType.Primary || ChartType == ToothChartType.PrimaryOnly)
                quadrant += 4;

            adjustedId = (10 * quadrant) + adjustedId;
            return adjustedId.ToString();
        }


        /// <summary>
        /// Uses the same quadrant and mirrored position as GetFdiNotation but returns only the
        /// position, with no quadrant digit.
        /// </summary>
        private string GetPalmerNotation(Tooth tooth)
        {
            var quadrant = ((tooth.Id - 1) / 8) + 1;
            var adjustedId = ((tooth.Id - 1) % 8) + 1;

            if (quadrant == 1 || quadrant == 3)
                adjustedId = (9 - adjustedId);

            if (tooth.Type == ToothType.Primary || ChartType == ToothChartType.PrimaryOnly)
            {
                // A primary tooth's position picks a letter, e.g. primary Id 4 has position 5 and
                // gives "E".
                var letters = "ABCDEFGHIJ???";
                return letters[adjustedId - 1].ToString();
            }

            return adjustedId.ToString();
        }


        public int Id { get; set; }

        public DateTime Timestamp { get; set; }

        public List<Tooth> Teeth { get; set; }

        /// <summary>
        /// Changing the chart type runs Validate so teeth of a type the new chart does not allow
        /// are made missing; numbers are not recalculated here.
        /// </summary>
        public ToothChartType ChartType
        {
            get { return _chartType; }
            set
            {
                if (value != _chartType)
                {
                    _chartType = value;
                    Validate();
                }
            }
        }

        public ElasticWearType LeftWearType
        {
            get { return _leftWearType; }
            set
            {
                if (value != _leftWearType)
                {
                    _leftWearType = value;
                    NotifyPropertyChanged("LeftWearType");
                }
            }
        }

        public ElasticWearType RightWearType
        {
            get { return _rightWearType; }
            set
            {
                if (value != _rightWearType)
                {
                    _rightWearType = value;
                    NotifyPropertyChanged("RightWearType");
                }
            }
        }

        /// <summary>
        /// The setter compares list references, so an Elastics change is only raised when a
        /// different list is assigned; changes made in place to the same list are not raised by it.
        /// </summary>
        public List<ElasticPair> Elastics
        {
            get { return _elastics; }
            set
            {
                if (value != _elastics)
                {
                    _elastics = value;
                    NotifyPropertyChanged("Elastics");
                }
            }
        }

        public List<ToothSpacer> Spacers
        {
            get { return _spacers; }
            set
            {
                if (value != _spacers)
                {
                    _spacers = value;
                    NotifyPropertyChanged("Spacers");
                }
            }
        }

        public List<Tad> Tads
        {
            get { return _tads; }
            set
            {
                if (value != _tads)
                {
                    _tads = value;
                    NotifyPropertyChanged("Tads");
                }
            }
        }

        /// <summary>
        /// Fixed size of every chart; the Teeth list, spacer count (ToothCount - 2) and TAD count
        /// (ToothCount + 2) all derive from it.
        /// </summary>
        public static readonly int ToothCount = 32;
        /// <summary>
        /// Tooth count reported for a primary-only chart by GetMaxToothCount.
        /// </summary>
        public static readonly int ChildToothCount = 20;
        /// <summary>
        /// Number of elastic column slots read by Create, named thElasticsPair1 to
        /// thElasticsPair20.
        /// </summary>
        public static readonly int ElasticsAllowed = 20;

        /// <summary>
        /// Text describing the latest elastic change, set by AddElastic and RemoveElastic;
        /// tooth-level changes are described on each Tooth instead.
        /// </summary>
        [field: NonSerialized]
        public string ChangeDescription;

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// The description reads NumberFull from both teeth, so tooth numbers should already be
        /// calculated; the list is changed in place, so the notification is raised explicitly.
        /// </summary>
        public void AddElastic(ElasticPair elastic)
        {
            Elastics.Add(elastic);
            ChangeDescription = "Start " + elastic.TypeName + " " + GetToothById(elastic.Tooth1).NumberFull + "-" + GetToothById(elastic.Tooth2).NumberFull;
            NotifyPropertyChanged("Elastics");
        }

        public void RemoveElastic(ElasticPair elastic)
        {
            Elastics.Remove(elastic);
            ChangeDescription = "Stop " + elastic.TypeName + " " + GetToothById(elastic.Tooth1).NumberFull + "-" + GetToothById(elastic.Tooth2).NumberFull;
            NotifyPropertyChanged("Elastics");
        }

        /// <summary>
        /// Relies on Teeth being held in Id order from 1, which Create and CreateDefault both
        /// build; out-of-range ids and a missing list give null.
        /// </summary>
        public Tooth GetToothById(int id)
        {
            if (Teeth == null || id < 1 || id > Teeth.Count) return null;

            // The teeth order (by Id) never changes, so we can return the Tooth
            // object at the (Id - 1)th position in the Teeth list.
            return Teeth[id - 1];
        }

        /// <summary>
        /// Returns 20 for a primary-only chart and 32 for every other chart type.
        /// </summary>
        public int GetMaxToothCount()
        {
            if (this.ChartType == ToothChartType.PrimaryOnly)
                return ChildToothCount;

            return ToothCount;
        }


        /// <summary>
        /// Reads one row into a full chart; the tooth, elastic, spacer and TAD columns are
        /// addressed by a name prefix followed by a 1-based (0-based for TADs) index.
        /// </summary>
        public static ToothChart Create(SqlDataReader sqlDataReader)
        {
            ToothChart toothChart = null;
            toothChart = new ToothChart();

            toothChart.Id = (int)sqlDataReader["thid"];
            toothChart.Timestamp = (DateTime)sqlDataReader["thDate"];

            // If elastic wear type has a record...
            if (sqlDataReader["thLeftElasticWear"] != DBNull.Value)
                toothChart.LeftWearType = new ElasticWearType() { Id = (int)sqlDataReader["thLeftElasticWear"], Name = sqlDataReader["thLeftElasticWearName"].ToString() };


            if (sqlDataReader["thRightElasticWear"] != DBNull.Value)
                toothChart.RightWearType = new ElasticWearType() { Id = (int)sqlDataReader["thRightElasticWear"], Name = sqlDataReader["thRightElasticWearName"].ToString() };
            
            // Values are assigned through the Tooth setters, so flag rules and change descriptions
            // run during load; Type is set first because setting it to Missing clears appliance
            // and condition, which the following reads then replace with the stored values.
            toothChart.Teeth = new List<Tooth>();
            for (int i = 1; i <= ToothCount; i++)
            {
                // Create new object to hold tooth info
                Tooth tooth = new Tooth();

                tooth.Id = i;

                // Get type, condition, appliance
                tooth.Type = (ToothType)sqlDataReader["thTooth" + i];
                tooth.Appliance = (ToothAppliance)sqlDataReader["thAppliance" + i];
                tooth.Condition = (int)sqlDataReader["thCondition" + i];
                // A DBNull note id becomes null rather than throwing on the cast.
                tooth.NoteId = sqlDataReader["thTNid" + i] != DBNull.Value ? (int?)sqlDataReader["thTNid" + i] : null;
                tooth.Note = sqlDataReader["thNote" + i].ToString();
                toothChart.Teeth.Add(tooth);
            }

            toothChart.Elastics = new List<ElasticPair>();
            // Get elastics
            for (int i = 1; i <= ElasticsAllowed; i++)
            {
                // Null and empty slots are skipped, so the resulting list may be shorter than
                // ElasticsAllowed and has no gaps.
                if (!(sqlDataReader["thElasticsPair" + i] is DBNull) && sqlDataReader["thElasticsPair" + i].ToString() != "")
                {
                    string pair = sqlDataReader["thElasticsPair" + i].ToString();

                    // Length will be three if there are three values in the comma delimited string
                    // These values represent the two teeth that have elastics between them, as well as
                    // the color of the elastic.
                    string[] values = pair.Split(',');

                    // Entries that do not split into exactly three parts are dropped without
                    // error; a non-numeric tooth value makes Convert.ToInt32 throw.
                    if (values.Length == 3)
                    {
                        ElasticPair elastic = new ElasticPair();
                        elastic.Tooth1 = Convert.ToInt32(values[0]);
                        elastic.Tooth2 = Convert.ToInt32(values[1]);
                        // The colour is hex; a six-digit value is given a leading "FF" before
                        // parsing, e.g. "00FF00" becomes "FF00FF00", and eight hex digits are read
                        // as a 32-bit pattern, so that value comes out negative.
                        elastic.ElasticColor = values[2].Length == 6 ? int.Parse(values[2].Insert(0, "FF"), System.Globalization.NumberStyles.AllowHexSpecifier) : int.Parse(values[2], System.Globalization.NumberStyles.AllowHexSpecifier);
                        elastic.TypeName = sqlDataReader["thElasticsPairType" + i].ToString();

                        toothChart.Elastics.Add(elastic);
                    }


                }
            }

            // Get spacer marking drawn
            // There will be exactly (ToothCount - 1 - 1) spacers
            toothChart.Spacers = new List<ToothSpacer>();
            // Spacer ids run from 1 to 30, one for each slot counted by ToothCount - 2.
            for(int i = 1; i <= ToothCount - 2; i++)
            {
                // Check for spacers (if DbNull, value isn't there)
                SpacerType spacerType;
                // Both a null column and a stored zero mean no spacer.
                if (sqlDataReader["thSpacer" + i] is DBNull || (int)sqlDataReader["thSpacer" + i] == 0)
                    spacerType = SpacerType.None;
                else
                    spacerType = (SpacerType)(int)sqlDataReader["thSpacer" + i];

                ToothSpacer spacer = new ToothSpacer()
                {
                    Id = i,
                    Type = spacerType
                };
                toothChart.Spacers.Add(spacer);
            }

            // Get TADs
            // There are (ToothCount + 2) TADs stored. One for before each tooth, and one
            // for the back left and back right of the cast.
            toothChart.Tads = new List<Tad>();
            // TAD ids run from 0 to 33, giving ToothCount + 2 entries.
            for (int i = 0; i <= ToothCount + 2 - 1; i++)
            {
                // Check for TADs (if DbNull, value isn't there)
                TadType tadType;
                // As with spacers, null and zero both map to TadType.None.
                if (sqlDataReader["thTad" + i] is DBNull || (int)sqlDataReader["thTad" + i] == 0)
                    tadType = TadType.None;
                else
                    tadType = (TadType)(int)sqlDataReader["thTad" + i];

                Tad tad = new Tad()
                {
                    Id = i,
                    Type = tadType
                };
                toothChart.Tads.Add(tad);
            }
            return toothChart;   
        }

        /// <summary>
        /// This checks for any teeth that are in invalid positions relative to the
        /// chart type. For example if this was an adult chart and there is a primary
        /// tooth, the primary tooth will be set to missing. It's a safety check.
        /// </summary>
        private void Validate()
        {
            // A chart allowing both types needs no changes, and a chart without teeth has nothing
            // to check.
            if (this.ChartType == ToothChartType.Both 
                || Teeth == null) return;

            // A primary-only chart rejects adult teeth; an adult-only chart rejects primary teeth.
            ToothType invalidType = this.ChartType == ToothChartType.PrimaryOnly ? ToothType.Adult : ToothType.Primary;

            // The new toothchart needs
            // to have the elastic storage removed when the
            // teeth option is changed.

            // Find any teeth that do not match the chart type
            foreach (Tooth t in Teeth.Where(t => t.Type == invalidType))
            {
                // Walks backwards so RemoveAt does not shift unvisited entries; the list is
                // changed in place, so no Elastics notification is raised here.
                for (int i = Elastics.Count - 1; i >= 0; i--)
                {
                    if (Elastics[i].Tooth1 == t.Id || Elastics[i].Tooth2 == t.Id)
                    {
                        Elastics.RemoveAt(i);
                    }
                }
                // Revert that tooth to missing 
                t.Type = ToothType.Missing;
            }
        }

        /// <summary>
        /// Creates a default tooth chart with all missing teeth and no
        /// changes. This is used when the model does not have any teeth
        /// specified.
        /// </summary>
        public static ToothChart CreateDefault()
        {
            ToothChart toothChart = null;
            toothChart = new ToothChart();

            // An Id of -1 marks a chart that did not come from a stored row.
            toothChart.Id = -1;
            toothChart.Timestamp = DateTime.Now;
           
            toothChart.Teeth = new List<Tooth>();
            // Every tooth starts missing and has no number until NumberingType is assigned.
            for (int i = 1; i <= ToothCount; i++)
            {
                Tooth tooth = new Tooth() { Id = i, Type = ToothType.Missing };
                toothChart.Teeth.Add(tooth);
            }

            toothChart.Elastics = new List<ElasticPair>();

            toothChart.Spacers = new List<ToothSpacer>();
            for (int i = 1; i <= ToothCount - 2; i++)
            {
                ToothSpacer spacer = new ToothSpacer()
                {
                    Id = i,
                    Type = SpacerType.None
                };
                toothChart.Spacers.Add(spacer);
            }

            toothChart.Tads = new List<Tad>();
            // Builds the same 0 to 33 TAD ids that Create reads, so default and loaded charts have
            // matching shapes.
            for (int i = 0; i < ToothCount + 2; i++)
            {
                Tad tad = new Tad()
                {
                    Id = i,
                    Type = TadType.None
                };
                toothChart.Tads.Add(tad);
            }

            return toothChart;
        }

        /// <summary>
        /// Index n holds tooth Id n + 1; primary teeth are placed at ids 4 to 6, 11 to 13, 20 to 22
        /// and 27 to 29, all within Tooth.IsPrimaryAllowed.
        /// </summary>
        public void SetMixedDentition()
        {
            Teeth[0].Type = ToothType.Missing;
            Teeth[1].Type = ToothType.Missing;
            Teeth[2].Type = ToothType.Adult;
            Teeth[3].Type = ToothType.Primary;
            Teeth[4].Type = ToothType.Primary;
            Teeth[5].Type = ToothType.Primary;
            Teeth[6].Type = ToothType.Adult;
            Teeth[7].Type = ToothType.Adult;
            Teeth[8].Type = ToothType.Adult;
            Teeth[9].Type = ToothType.Adult;
            Teeth[10].Type = ToothType.Primary;
            Teeth[11].Type = ToothType.Primary;
            Teeth[12].Type = ToothType.Primary;
            Teeth[13].Type = ToothType.Adult;
            Teeth[14].Type = ToothType.Missing;
            Teeth[15].Type = ToothType.Missing;
            Teeth[16].Type = ToothType.Missing;
            Teeth[17].Type = ToothType.Missing;
            Teeth[18].Type = ToothType.Adult;
            Teeth[19].Type = ToothType.Primary;
            Teeth[20].Type = ToothType.Primary;
            Teeth[21].Type = ToothType.Primary;
            Teeth[22].Type = ToothType.Adult;
            Teeth[23].Type = ToothType.Adult;
            Teeth[24].Type = ToothType.Adult;
            Teeth[25].Type = ToothType.Adult;
            Teeth[26].Type = ToothType.Primary;
            Teeth[27].Type = ToothType.Primary;
            Teeth[28].Type = ToothType.Primary;
            Teeth[29].Type = ToothType.Adult;
            Teeth[30].Type = ToothType.Missing;
            Teeth[31].Type = ToothType.Missing;

            // Conditions are cleared after the types are set; each reset goes through the
            // Condition setter, so the tooth's ChangeDescription records the removal.
            Teeth.ToList().ForEach(t => { t.Condition = 0; });

            // On an adult-only chart this turns the primary teeth just placed into missing teeth
            // and drops their elastics.
            Validate();
        }

        /// <summary>
        /// Ids 3 to 14 and 19 to 30 become adult, and ids 1, 2, 15 to 18, 31 and 32 become missing.
        /// </summary>
        public void SetPermanentDentition()
        {
            Teeth[0].Type = ToothType.Missing;
            Teeth[1].Type = ToothType.Missing;
            Teeth[2].Type = ToothType.Adult;
            Teeth[3].Type = ToothType.Adult;
            Teeth[4].Type = ToothType.Adult;
            Teeth[5].Type = ToothType.Adult;
            Teeth[6].Type = ToothType.Adult;
            Teeth[7].Type = ToothType.Adult;
            Teeth[8].Type = ToothType.Adult;
            Teeth[9].Type = ToothType.Adult;
            Teeth[10].Type = ToothType.Adult;
            Teeth[11].Type = ToothType.Adult;
            Teeth[12].Type = ToothType.Adult;
            Teeth[13].Type = ToothType.Adult;
            Teeth[14].Type = ToothType.Missing;
            Teeth[15].Type = ToothType.Missing;
            Teeth[16].Type = ToothType.Missing;
            Teeth[17].Type = ToothType.Missing;
            Teeth[18].Type = ToothType.Adult;
            Teeth[19].Type = ToothType.Adult;
            Teeth[20].Type = ToothType.Adult;
            Teeth[21].Type = ToothType.Adult;
            Teeth[22].Type = ToothType.Adult;
            Teeth[23].Type = ToothType.Adult;
            Teeth[24].Type = ToothType.Adult;
            Teeth[25].Type = ToothType.Adult;
            Teeth[26].Type = ToothType.Adult;
            Teeth[27].Type = ToothType.Adult;
            Teeth[28].Type = ToothType.Adult;
            Teeth[29].Type = ToothType.Adult;
            Teeth[30].Type = ToothType.Missing;
            Teeth[31].Type = ToothType.Missing;

            Teeth.ToList().ForEach(t => { t.Condition = 0; });

            Validate();
        }

        /// <summary>
        /// Like SetPermanentDentition but also fills ids 2, 15, 18 and 31, leaving only ids 1, 16,
        /// 17 and 32 missing.
        /// </summary>
        public void SetPermanentDentitionWith2ndMolars()
        {
            Teeth[0].Type = ToothType.Missing;
            Teeth[1].Type = ToothType.Adult;
            Teeth[2].Type = ToothType.Adult;
            Teeth[3].Type = ToothType.Adult;
            Teeth[4].Type = ToothType.Adult;
            Teeth[5].Type = ToothType.Adult;
            Teeth[6].Type = ToothType.Adult;
            Teeth[7].Type = ToothType.Adult;
            Teeth[8].Type = ToothType.Adult;
            Teeth[9].Type = ToothType.Adult;
            Teeth[10].Type = ToothType.Adult;
            Teeth[11].Type = ToothType.Adult;
            Teeth[12].Type = ToothType.Adult;
            Teeth[13].Type = ToothType.Adult;
            Teeth[14].Type = ToothType.Adult;
            Teeth[15].Type = ToothType.Missing;
            Teeth[16].Type = ToothType.Missing;
            Teeth[17].Type = ToothType.Adult;
            Teeth[18].Type = ToothType.Adult;
            Teeth[19].Type = ToothType.Adult;
            Teeth[20].Type = ToothType.Adult;
            Teeth[21].Type = ToothType.Adult;
            Teeth[22].Type = ToothType.Adult;
            Teeth[23].Type = ToothType.Adult;
            Teeth[24].Type = ToothType.Adult;
            Teeth[25].Type = ToothType.Adult;
            Teeth[26].Type = ToothType.Adult;
            Teeth[27].Type = ToothType.Adult;
            Teeth[28].Type = ToothType.Adult;
            Teeth[29].Type = ToothType.Adult;
            Teeth[30].Type = ToothType.Adult;
            Teeth[31].Type = ToothType.Missing;

            Teeth.ToList().ForEach(t => { t.Condition = 0; });

            Validate();
        }

        /// <summary>
        /// Assigns a new list, so the Elastics setter raises its notification.
        /// </summary>
        public void RemoveElastics()
        {
            Elastics = new List<ElasticPair>();
        }

        /// <summary>
        /// Keeps an elastic if either end is on the right, so only elastics with both ends on the
        /// left are dropped; an elastic crossing sides survives.
        /// </summary>
        public void RemoveLeftElastics()
        {
            Elastics = Elastics.Where(el => Tooth.IsToothOnRight(el.Tooth1) || Tooth.IsToothOnRight(el.Tooth2)).ToList();
        }

        /// <summary>
        /// Drops only elastics with both ends on the right (ids 1 to 8 or 25 to 32); for example
        /// 3-30 is removed while 3-14 is kept.
        /// </summary>
        public void RemoveRightElastics()
        {
            Elastics = Elastics.Where(el => !Tooth.IsToothOnRight(el.Tooth1) || !Tooth.IsToothOnRight(el.Tooth2)).ToList();
        }

        /// <summary>
        /// Clears every appliance and then every elastic, so no elastic is left attached to a
        /// debonded tooth.
        /// </summary>
        public void DebondAll()
        {
            foreach(Tooth t in Teeth)
            {
                t.Appliance = ToothAppliance.None;
            }

            RemoveElastics();
        }

        /// <summary>
        /// Teeth failing IsBondValid keep their current appliance, and teeth already bonded do not
        /// change because the Appliance setter ignores equal values.
        /// </summary>
        public void BondAll()
        {
            foreach (Tooth t in Teeth)
            {
                if (t.IsBondValid())
                {
                    t.Appliance = ToothAppliance.Bond;
                }
                
            }
        }

        
    }
}

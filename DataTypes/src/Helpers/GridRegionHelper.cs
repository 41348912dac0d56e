/*
 * Turns the cells of a grid template's columns into regions: runs of cells that follow each other
 * at exactly TimeUnits-minute steps and share ClassId and status. Both builders drop deleted
 * cells, sort each column by time of day and open a region whose concrete type matches the
 * template's type, linking it to the column. CreateTemplateRegions splits every column into
 * consecutive regions, while CreateOpenStartRegions produces one region starting at each OpenStart
 * cell. CompareCellDetails decides whether two neighbouring cells belong to the same run, treating
 * OpenStart like None.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dorvolor.DataTypes.GridInterfaces;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Helpers
{
    internal class GridRegionHelper
    {
        /// <summary>
        /// Example with TimeUnits 15: matching cells at 08:00, 08:15 and 08:30 followed by one at
        /// 09:00 give a region starting at 08:00 with Length 45 and another starting at 09:00 with
        /// Length 15. A column with no live cells adds nothing.
        /// </summary>
        internal static List<IGridTemplateRegion> CreateTemplateRegions(IGridTemplateBase template)
        {
            List<IGridTemplateRegion> regions = new List<IGridTemplateRegion>();

            foreach (var column in template.Columns)
            {
                // Only the time of day is used for ordering and adjacency, so the date part of
                // each cell's Time has no effect.
                var cells = column.GridCells.Where(cell => !cell.IsDeleted).OrderBy(cell => cell.Time.TimeOfDay).ToList();
                IGridCell nextCell = null;
                IGridCell currentCell = null;
                IGridTemplateRegion currentRegion = null;
                for (int i = 0; i < cells.Count; i++)
                {
                    currentCell = cells[i];
                    // nextCell holds the cell after the current one in time order, or null for
                    // the last cell.
                    nextCell = i < cells.Count - 1 ? cells[i + 1] : null;

                    // A region opens at the first cell of each run with a length of one time unit;
                    // its Status is replaced when the run closes.
                    if (currentRegion == null)
                    {
                        if (template is GridTemplate)
                        {
                            currentRegion = new GridTemplateRegion() { StartTime = currentCell.Time.TimeOfDay, Length = template.TimeUnits, Class = 0, Status = 0 };
                            (currentRegion as GridTemplateRegion).GridColumn = column as GridColumn;
                        }
                        else if (template is GridTemplateApplied)
                        {
                            currentRegion = new GridTemplateRegionApplied() { StartTime = currentCell.Time.TimeOfDay, Length = template.TimeUnits, Class = 0, Status = 0 };
                            (currentRegion as GridTemplateRegionApplied).GridColumnApplied = column as GridColumnApplied;
                        }
                        else if (template is Dorvolor.DataTypes.Entities.GridTemplate)
                        {
                            currentRegion = Dorvolor.DataTypes.Entities.GridTemplateRegion.CreateGridTemplateRegion(0, currentCell.Time.TimeOfDay, template.TimeUnits, 0, 0);
                            (currentRegion as Dorvolor.DataTypes.Entities.GridTemplateRegion).GridColumn = column as Dorvolor.DataTypes.Entities.GridColumn;
                        }
                        else if (template is Dorvolor.DataTypes.Entities.GridTemplateApplied)
                        {
                            currentRegion = Dorvolor.DataTypes.Entities.GridTemplateRegionApplied.CreateGridTemplateRegionApplied(0, currentCell.Time.TimeOfDay, template.TimeUnits, 0, 0);
                            (currentRegion as Dorvolor.DataTypes.Entities.GridTemplateRegionApplied).GridColumnApplied = column as Dorvolor.DataTypes.Entities.GridColumnApplied;
                        }
                        else
                        {
                            // Any other template type throws as soon as a column with at least one
                            // live cell is reached.
                            throw new NotImplementedException();
                        }
                    }

                    if (nextCell != null)
                    {
                        // Adjacency needs exact equality, so a gap or misaligned time ends the
                        // run. OpenStart and None cells may merge here because OpenStart is
                        // ignored.
                        if (currentCell.Time.TimeOfDay + TimeSpan.FromMinutes(template.TimeUnits) == nextCell.Time.TimeOfDay
                        && CompareCellDetails(currentCell, nextCell, true))
                        {
                            currentRegion.Length += template.TimeUnits;
                            // continue keeps the region open, so the next cell extends it instead
                            // of starting a new one.
                            continue;
                        }
                    }

                    // The run closes here, either at a mismatch or at the column's last cell, so
                    // every opened region is added. ClassId is shared by the whole run through the
                    // comparison, and an OpenStart status is stored as 0.
                    currentRegion.ClassId = currentCell.ClassId;
                    currentRegion.Status = currentCell.CellStatus == GridCellStatus.OpenStart ? 0 : (int)currentCell.CellStatus;
                    regions.Add(currentRegion);
                    // Clearing the region makes the next cell open a fresh one.
                    currentRegion = null;
                }
            }

            return regions;
        }

        /// <summary>
        /// Returns true only when ClassId and status both match. With ignoreOpenStart set,
        /// OpenStart counts as None on either side, so OpenStart next to None matches, while
        /// OpenStart next to a status other than None or OpenStart does not.
        /// </summary>
        private static bool CompareCellDetails(IGridCell cell1, IGridCell cell2, bool ignoreOpenStart)
        {
            if (cell1.ClassId != cell2.ClassId)
            {
                return false;
            }

            GridCellStatus status1 = cell1.CellStatus;
            GridCellStatus status2 = cell2.CellStatus;
            if (ignoreOpenStart)
            {
                status1 = status1 == GridCellStatus.OpenStart ? GridCellStatus.None : status1;
                status2 = status2 == GridCellStatus.OpenStart ? GridCellStatus.None : status2;
            }

            if (status1 != status2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each OpenStart cell starts its own region, extended over the following contiguous
        /// matching cells by the same rule as CreateTemplateRegions. Regions can therefore overlap:
        /// with TimeUnits 15 and OpenStart cells of one class at 08:00 and 08:15, the result holds
        /// 08:00 with Length 30 and 08:15 with Length 15.
        /// </summary>
        internal static List<IGridTemplateRegion> CreateOpenStartRegions(IGridTemplateBase template)
        {
            List<IGridTemplateRegion> regions = new List<IGridTemplateRegion>();

            foreach (var column in template.Columns)
            {
                var cells = column.GridCells.Where(cell => !cell.IsDeleted).OrderBy(cell => cell.Time.TimeOfDay).ToList();

                var openStartCells = cells.FindAll(cell => cell.CellStatus == GridCellStatus.OpenStart);
                if (openStartCells.Count == 0)
                {
                    continue;
                }

                foreach (var openStartCell in openStartCells)
                {
                    IGridCell nextCell = null;
                    IGridCell currentCell = null;
                    IGridTemplateRegion currentRegion = null;

                    // The scan starts at the OpenStart cell's position in the sorted list and runs
                    // to the end of the column.
                    int curIndex = cells.IndexOf(openStartCell);
                    var remainingCells = cells.GetRange(curIndex, cells.Count - curIndex);

                    for (int i = 0; i < remainingCells.Count; i++)
                    {
                        currentCell = remainingCells[i];
                        nextCell = i < remainingCells.Count - 1 ? remainingCells[i + 1] : null;

                        // currentRegion is reset for every OpenStart cell, and the loop ends at
                        // the first close, so a region is only created for the first remaining
                        // cell.
                        if (currentRegion == null)
                        {
                            if (template is GridTemplate)
                            {
                                currentRegion = new GridTemplateRegion() { StartTime = currentCell.Time.TimeOfDay, Length = template.TimeUnits, Class = 0, Status = 0 };
                                (currentRegion as GridTemplateRegion).GridColumn = column as GridColumn;
                            }
                            else if (template is GridTemplateApplied)
                            {
                                currentRegion = new GridTemplateRegionApplied() { StartTime = currentCell.Time.TimeOfDay, Length = template.TimeUnits, Class = 0, Status = 0 };
                                (currentRegion as GridTemplateRegionApplied).GridColumnApplied = column as GridColumnApplied;
                            }
                            else if (template is Dorvolor.DataTypes.Entities.GridTemplate)
                            {
                                currentRegion = Dorvolor.DataTypes.Entities.GridTemplateRegion.CreateGridTemplateRegion(0, currentCell.Time.TimeOfDay, template.TimeUnits, 0, 0);
                                (currentRegion as Dorvolor.DataTypes.Entities.GridTemplateRegion).GridColumn = column as Dorvolor.DataTypes.Entities.GridColumn;
                            }
                            else if (template is Dorvolor.DataTypes.Entities.GridTemplateApplied)
                            {
                                currentRegion = Dorvolor.DataTypes.Entities.GridTemplateRegionApplied.CreateGridTemplateRegionApplied(0, currentCell.Time.TimeOfDay, template.TimeUnits, 0, 0);
                                (currentRegion as Dorvolor.DataTypes.Entities.GridTemplateRegionApplied).GridColumnApplied = column as Dorvolor.DataTypes.Entities.GridColumnApplied;
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }
                        }

                        if (nextCell != null)
                        {
                            if (currentCell.Time.TimeOfDay + TimeSpan.FromMinutes(template.TimeUnits) == nextCell.Time.TimeOfDay
                            && CompareCellDetails(currentCell, nextCell, true))
                            {
                                currentRegion.Length += template.TimeUnits;
                                continue;
                            }
                        }

                        currentRegion.ClassId = currentCell.ClassId;
                        // Status is always OpenStart here, unlike CreateTemplateRegions, which
                        // stores OpenStart as 0.
                        currentRegion.Status = (int)GridCellStatus.OpenStart;
                        regions.Add(currentRegion);
                        // break stops the scan after the first run, so each OpenStart cell yields
                        // exactly one region.
                        break;

                    }
                }
            }

            return regions;
        }
    }
}

/*
 * Drives the buffer, union and region-to-polyline commands on a new drawing. Each test builds
 * polylines with Pline and answers entity prompts by typing the entity's handle through
 * Plugin.Input. Dialog values arrive through Ui.Answer. What the command left is read back with
 * Drawing and judged by count, closure, length or area, to six decimals. Between steps inside one
 * test, earlier output is removed so each count covers only the latest command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Parcels.classes;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Xunit;

namespace Parcels.Tests
{
    // PRC_BUFFER, PRC_UNION, PRC_REGION2PLINE through AppEntry: drawing in, drawing out.
    public class GeometryCommandTests
    {
        /// <summary>
        /// xy holds x,y pairs, so (0,0,10,0) gives two vertices; an odd count makes xy[i + 1]
        /// throw. A list of zeros, one per vertex, goes with the points.
        /// </summary>
        private static ObjectId Pline(bool closed, params double[] xy)
        {
            var pts = new Point2dCollection();
            for (int i = 0; i < xy.Length; i += 2) pts.Add(new Point2d(xy[i], xy[i + 1]));
            return AcFunctions.AddPolyline(pts, pts.Cast<Point2d>().Select(p => 0.0).ToList(), closed);
        }

        // Every entity left in the drawing.
        private static List<Entity> Drawing()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Any status but OK, such as an empty selection, gives an empty list instead of
            // throwing.
            PromptSelectionResult res = doc.Editor.SelectAll();
            if (res.Status != PromptStatus.OK) return new List<Entity>();
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                return res.Value.GetObjectIds().Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
        }

        /// <summary>
        /// The handle text is what the tests type to answer an entity prompt.
        /// </summary>
        private static string H(ObjectId id) => id.Handle.ToString();

        [Fact]
        public void Buffer_OffsetsOneSideBothSidesAndTheClosedOutline()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                // A straight axis along X from 0 to 10, length 10.
                ObjectId axis = Pline(false, 0, 0, 10, 0);
                var output = Plugin.Output();

                // One side at 2.
                Ui.Answer(Ui.FillAndOk(("TxtOffsetWidth", "2")));
                // The handle picks the axis, and the empty line answers the next prompt so the
                // command ends.
                Plugin.Input(H(axis), "");
                new AppEntry().PRCBuffer();
                // Leaving out the axis keeps only what the command added.
                var side = Drawing().OfType<Polyline>().Where(p => p.ObjectId != axis).ToList();
                Assert.Single(side);
                // Width 2 on one side puts the first vertex at y = 2 or y = -2; Abs allows either
                // side.
                Assert.Equal(2, Math.Abs(side[0].GetPoint2dAt(0).Y), 6);
                // Offsetting a straight segment keeps its length of 10.
                Assert.Equal(10, side[0].Length, 6);
                AcFunctions.RemoveEntity(side[0].ObjectId);

                // Both sides, total width 4: one curve at +2, one at -2.
                Ui.Answer(Ui.FillAndOk(("TxtOffsetWidth", "4"), ("ChkDoubleSide", true)));
                Plugin.Input(H(axis), "");
                new AppEntry().PRCBuffer();
                var sides = Drawing().OfType<Polyline>().Where(p => p.ObjectId != axis).ToList();
                // Rounding to six decimals keeps floating-point noise out of the exact comparison.
                Assert.Equal(new[] { -2.0, 2.0 }, sides.Select(p => Math.Round(p.GetPoint2dAt(0).Y, 6)).OrderBy(y => y));
                foreach (var p in sides) AcFunctions.RemoveEntity(p.ObjectId);

                // Both sides closed into one outline, the ends extended by 1: 12 x 4.
                Ui.Answer(Ui.FillAndOk(("TxtOffsetWidth", "4"), ("TxtOffsetEndsPline", "1"), ("ChkDoubleSide", true), ("ChkBufferClossed", true)));
                Plugin.Input(H(axis), "");
                new AppEntry().PRCBuffer();
                var outline = Drawing().OfType<Polyline>().Where(p => p.ObjectId != axis).ToList();
                Assert.Single(outline);
                Assert.True(outline[0].Closed);
                // 10 plus 1 at each end gives 12, times the full width 4, which is 48.
                Assert.Equal(48, outline[0].Area, 6);
                Assert.Empty(Ui.Unanswered);
                Assert.DoesNotContain("Error", output.ToString());
            });
        }

        [Fact]
        public void Buffer_ClosedPolyline_IsRefusedAndAskedAgain()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                // A closed square, which buffer must refuse.
                ObjectId square = Pline(true, 0, 0, 10, 0, 10, 10, 0, 10);
                var output = Plugin.Output();
                Ui.Answer(Ui.FillAndOk(("TxtOffsetWidth", "2")));
                Plugin.Input(H(square), "");
                new AppEntry().PRCBuffer();
                Assert.Contains(AppModule.Translate("OPENED_PLINE_IS_REQUIRED"), output.ToString());
                Assert.Contains(AppModule.Translate("PROCESS_ENDED"), output.ToString());
                // Only the square is left: nothing was added.
                Assert.Single(Drawing());
            });
        }

        [Fact]
        public void Union_MergesOverlappingSquaresAndErasesThem()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                ObjectId a = Pline(true, 0, 0, 10, 0, 10, 10, 0, 10);
                // Two 10 by 10 squares sharing a 5 by 5 corner: 100 + 100 - 25 = 175.
                ObjectId b = Pline(true, 5, 5, 15, 5, 15, 15, 5, 15);
                var output = Plugin.Output();

                // A single polygon has nothing to join: it stays.
                Plugin.Input(H(a));
                new AppEntry().PRCUnion();
                // One pick gives nothing to join, so both squares remain.
                Assert.Equal(2, Drawing().Count);

                // Both handles on one line answer a single selection prompt.
                Plugin.Input(H(a) + " " + H(b));
                new AppEntry().PRCUnion();
                var left = Drawing();
                // Both inputs are erased, so only the merged outline remains.
                Assert.Single(left);
                var merged = Assert.IsType<Polyline>(left[0]);
                Assert.True(merged.Closed);
                Assert.Equal(175, merged.Area, 6);
                Assert.Empty(Ui.Unanswered);
                Assert.DoesNotContain("Error", output.ToString());
            });
        }

        [Fact]
        public void Union_PolygonWithoutARegion_IsKept()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                // Two vertices on one line enclose no area, so this closed polyline yields no
                // region.
                ObjectId flat = Pline(true, 0, 0, 10, 0);
                ObjectId a = Pline(true, 0, 0, 10, 0, 10, 10, 0, 10);
                ObjectId b = Pline(true, 5, 5, 15, 5, 15, 15, 5, 15);

                // The flat polygon gives no region: the other two are joined, it stays.
                Plugin.Input(H(a) + " " + H(flat) + " " + H(b));
                new AppEntry().PRCUnion();
                var left = Drawing();
                Assert.Equal(2, left.Count);
                // The kept flat polyline comes first in the selection and the merged polygon after
                // it.
                Assert.Equal(flat, left[0].ObjectId);
                Assert.Equal(175, Assert.IsType<Polyline>(left[1]).Area, 6);
            });
        }

        [Fact]
        public void Region2Pline_TurnsTheRegionIntoPolylinesOrRefusesOtherEntities()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Document doc = Plugin.NewDrawing();
                ObjectId square = Pline(true, 0, 0, 10, 0, 10, 10, 0, 10);
                ObjectId region;
                // The region is made by hand from the square, and the square is erased, so the
                // region is the only closed shape.
                using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                {
                    var curves = new DBObjectCollection { tr.GetObject(square, OpenMode.ForRead) };
                    // CreateFromCurves returns a collection; its first region is used.
                    var reg = (Region)Region.CreateFromCurves(curves)[0];
                    var ms = (BlockTableRecord)tr.GetObject(((BlockTable)tr.GetObject(doc.Database.BlockTableId, OpenMode.ForRead))[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    region = ms.AppendEntity(reg);
                    tr.AddNewlyCreatedDBObject(reg, true);
                    ((Entity)tr.GetObject(square, OpenMode.ForWrite)).Erase();
                    tr.Commit();
                }
                ObjectId open = Pline(false, 0, 0, 10, 0);
                var output = Plugin.Output();

                // Not a region: refused, asked again, nothing changes.
                Plugin.Input(H(open), "");
                new AppEntry().PRCRegion2Pline();
                Assert.Contains(AppModule.Translate("INVALID_REGION"), output.ToString());
                // Both the region and the open line are still there.
                Assert.Equal(2, Drawing().Count);

                // No empty line follows, since one valid pick is enough for this command.
                Plugin.Input(H(region));
                new AppEntry().PRCRegion2Pline();
                var made = Drawing().OfType<Polyline>().Where(p => p.ObjectId != open).ToList();
                Assert.Single(made);
                Assert.True(made[0].Closed);
                // 100 is the 10 by 10 square the region was made from.
                Assert.Equal(100, made[0].Area, 6);
                // The region itself is gone once it has been converted.
                Assert.Empty(Drawing().OfType<Region>());
                Assert.Empty(Ui.Unanswered);
            });
        }
    }
}

/*
 * Reads a locations file record by record, builds a KML document from it and writes it to
 * KmlFilePath. Every point inside the period that has a nonzero quality goes into one time-stamped
 * track placemark. It also goes into a line placemark in the folder for its quality code. A new
 * line placemark starts whenever the quality changes and begins at the previous point, so
 * consecutive segments join. Styles and folders are built before the loop because the placemarks
 * refer to them, and progress and stop requests are checked once per record.
 */
using FenneVan.Controls.NmeaParserDLL;
using System;
using System.Drawing;

namespace FenneVan.NmeaToKml.Tasks
{
    public class ConvertTask : FenneVan.Controls.ThreadTask.ThreadTaskBase
    {
        public string LocFilePath = "";
        public string KmlFilePath = "";
        /// <summary>
        /// Default document title, used as Root.Name; callers may replace it before DoWork runs.
        /// </summary>
        public string Title = "QZNEO評価データ";
        public override string Name { get { return "KMLファイルを作成しています..."; } }
        /// <summary>
        /// 変換する期間 (UTC)。PeriodStart 以上 PeriodEnd 未満の点だけを変換する。
        /// </summary>
        public DateTime PeriodStart = DateTime.MinValue;
        public DateTime PeriodEnd = DateTime.MaxValue;
        public ConvertTask(string LocFilePath, string KmlFilePath):base()
        {
            this.LocFilePath = LocFilePath;
            this.KmlFilePath = KmlFilePath;
        }

        public override void DoWork()
        {
            try
            {
                using (LocationsFile LocFile = new LocationsFile(this.LocFilePath))
                {
                    FenneVan.Controls.KmlRoot Root = new FenneVan.Controls.KmlRoot();

                    Root.Name = this.Title;

                    FenneVan.Controls.KmlRoot.IconStyle StyleNormalIcon = new FenneVan.Controls.KmlRoot.IconStyle();
                    StyleNormalIcon.Heading = 0;
                    StyleNormalIcon.Scale = 1.0f;
                    StyleNormalIcon.IconUrl = "http://maps.google.com/mapfiles/kml/shapes/cabs.png";

                    FenneVan.Controls.KmlRoot.IconStyle StyleHighlightIcon = new FenneVan.Controls.KmlRoot.IconStyle();
                    StyleHighlightIcon.Heading = 0;
                    StyleHighlightIcon.Scale = 1.2f;
                    StyleHighlightIcon.IconUrl = "http://maps.google.com/mapfiles/kml/shapes/cabs.png";

                    FenneVan.Controls.KmlRoot.LabelStyle StyleLabel = new FenneVan.Controls.KmlRoot.LabelStyle();
                    // A label scale of zero keeps the track's label from being drawn; the normal
                    // and highlight styles share this label style.
                    StyleLabel.Scale = 0.0f;

                    FenneVan.Controls.KmlRoot.Style StyleNormal = new FenneVan.Controls.KmlRoot.Style();
                    StyleNormal.ID = "style_track_n";
                    StyleNormal.Styles.Add(StyleNormalIcon);
                    StyleNormal.Styles.Add(StyleLabel);
                    Root.Styles.Add(StyleNormal);

                    FenneVan.Controls.KmlRoot.Style StyleHighlight = new FenneVan.Controls.KmlRoot.Style();
                    StyleHighlight.ID = "style_track_h";
                    StyleHighlight.Styles.Add(StyleHighlightIcon);
                    StyleHighlight.Styles.Add(StyleLabel);
                    Root.Styles.Add(StyleHighlight);

                    // Pairs the normal and highlight styles under the KML state keys; the track
                    // placemark refers to this map rather than to either style directly.
                    FenneVan.Controls.KmlRoot.StyleMap StyleMap = new FenneVan.Controls.KmlRoot.StyleMap();
                    StyleMap.ID = "style_track";
                    StyleMap.Urls.Add("normal", StyleNormal);
                    StyleMap.Urls.Add("highlight", StyleHighlight);
                    Root.Styles.Add(StyleMap);

                    // One line style per entry of Config.LineWidths. Index i later doubles as a
                    // quality code, so style i colours the lines of quality i, and LineColors
                    // needs at least as many entries as LineWidths.
                    FenneVan.Controls.KmlRoot.Style[] LineStyle = new FenneVan.Controls.KmlRoot.Style[Program.Config.LineWidths.Length];
                    for (int i = 0; i < LineStyle.Length; i++)
                    {
                        LineStyle[i] = new FenneVan.Controls.KmlRoot.Style();
                        LineStyle[i].ID = string.Format("line_style{0}", i);
                        // ColorTranslator.FromHtml accepts HTML colour strings such as "#FF0000"
                        // or colour names.
                        LineStyle[i].Styles.Add(new FenneVan.Controls.KmlRoot.LineStyle() { Color = ColorTranslator.FromHtml(Program.Config.LineColors[i]), Width = Program.Config.LineWidths[i] });
                        Root.Styles.Add(LineStyle[i]);
                    }

                    FenneVan.Controls.KmlRoot.Placemark pmTrack = new FenneVan.Controls.KmlRoot.Placemark();
                    pmTrack.Name = "Track";
                    // The gx coordinate list holds every accepted point with its time, giving one
                    // time-aware track over the whole run.
                    pmTrack.GxCoord = new FenneVan.Controls.KmlRoot.Placemark.GxCoordInfo();
                    pmTrack.Style = StyleMap;
                    FenneVan.Controls.KmlRoot.Folder folderTrack = new FenneVan.Controls.KmlRoot.Folder();
                    folderTrack.ID = "folder_track";
                    folderTrack.Name = "Tracks";
                    folderTrack.Placemarks.Add(pmTrack);
                    Root.Folders.Add(folderTrack);

                    // A folder's index equals the quality code read from the file, so
                    // folderQuality[Quality] selects the folder for a point.
                    FenneVan.Controls.KmlRoot.Folder[] folderQuality = new FenneVan.Controls.KmlRoot.Folder[] {
                        new FenneVan.Controls.KmlRoot.Folder(){Name = "0:未測位" },
                        new FenneVan.Controls.KmlRoot.Folder(){Name = "1:単独測位" },
                        new FenneVan.Controls.KmlRoot.Folder(){Name = "2:相対測位" },
                        new FenneVan.Controls.KmlRoot.Folder(){Name = "3:PPS測位" },
                        new FenneVan.Controls.KmlRoot.Folder(){Name = "4:RTK fixed" },
                        new FenneVan.Controls.KmlRoot.Folder(){Name = "5:RTK float" },
                        new FenneVan.Controls.KmlRoot.Folder(){Name = "6:推測測位" },
                    };

                    // 登場回数も記載する
                    for (int i = 0; i < folderQuality.Length; i++)
                    {
                        folderQuality[i].ID = string.Format("folder_{0}", i);
                        // Appends the count from the file header: with 250 such records, "1:単独測位"
                        // becomes "1:単独測位(250)". The header counts the whole file, not just the
                        // period.
                        folderQuality[i].Name += string.Format("({0})", LocFile.Header.CountOfQualities[i]);
                        // Whether each quality folder starts visible comes from the config, by the
                        // same index.
                        folderQuality[i].Visibility = Program.Config.LineVisibilities[i];
                        Root.Folders.Add(folderQuality[i]);
                    }
                    
                    // Starts at a value that ordinary quality codes don't match, so the first
                    // accepted point opens a segment.
                    char PlacemarkQuality = (char)0xFFFF;
                    // Current line placemark. It is null while the quality is outside the folder
                    // range, and then points go only to the track.
                    FenneVan.Controls.KmlRoot.Placemark pmQuality = null;
                    // Last accepted coordinate. A new segment starts from it so the line continues
                    // where the previous one ended.
                    FenneVan.Controls.KmlRoot.KmlCoord PreviousCoord = null;

                    
                    Int64 DataCount = LocFile.GetDataCount();
                    for (int PosCount = 0; PosCount < DataCount; PosCount++)
                    {
                        CheckStopRequest();

                        SetProgressBar(0, (int)DataCount, PosCount);

                        // Must run on every iteration, before any skip, so the read position stays
                        // in step with PosCount.
                        LocFile.ReadOne();

                        // Half-open range: a point at exactly PeriodEnd is excluded.
                        if (LocFile.Location.DateTime < PeriodStart || LocFile.Location.DateTime >= PeriodEnd) continue;

                        // Points with quality 0 join neither the track nor any line and leave
                        // PreviousCoord unchanged, so the next segment bridges the gap.
                        if (LocFile.Location.Quality == 0) continue;

                        FenneVan.Controls.KmlRoot.KmlCoord coord = new FenneVan.Controls.KmlRoot.KmlCoord();
                        coord.Latitude = LocFile.Location.Latitude;
                        coord.Longitude = LocFile.Location.Longitude;
                        coord.Altitude = LocFile.Location.Altitude;

                        // A quality change opens a segment. Qualities 1,1,4,4,1 give three
                        // placemarks: folder 1 (p1,p2), folder 4 (p2,p3,p4), folder 1 (p4,p5).
                        if (PlacemarkQuality != LocFile.Location.Quality)
                        {
                            if (LocFile.Location.Quality < folderQuality.Length)
                            {
                                pmQuality = new FenneVan.Controls.KmlRoot.Placemark();
                                pmQuality.LineString = new FenneVan.Controls.KmlRoot.Placemark.LineStringInfo();
                                pmQuality.LineString.AltitudeMode = FenneVan.Controls.KmlRoot.Placemark.LineStringInfo.AltitudeModes.none;
                                pmQuality.LineString.Extrude = 1;
                                pmQuality.LineString.Tessellate = 1;
                                pmQuality.Style = LineStyle[LocFile.Location.Quality];

                                if (PreviousCoord != null)
                                {
                                    pmQuality.LineString.Coordinates.Add(PreviousCoord);
                                }
                                folderQuality[LocFile.Location.Quality].Placemarks.Add(pmQuality);
                            }
                            else
                            {
                                // エラー品質 無視してよい
                                pmQuality = null;
                            }
                            // Recorded even for an out-of-range quality, so a run of such points
                            // doesn't re-enter this block on every point.
                            PlacemarkQuality = LocFile.Location.Quality;
                        }


                        //GxTrackデータ登録
                        pmTrack.GxCoord.Coords.Add(new FenneVan.Controls.KmlRoot.Placemark.GxCoordInfo.CoordWhen() { Coord = coord, Time = LocFile.Location.DateTime });
                        if (pmQuality != null)
                        {
                            //分割データ登録
                            pmQuality.LineString.Coordinates.Add(coord);
                        }
                        PreviousCoord = coord;
                    }
                    // Written only once the loop completes; any exception inside the loop skips
                    // this and goes to the catch.
                    Root.Write(KmlFilePath);
                }

            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not rethrown, so DoWork returns normally.
                MainForm.ShowError(ex);
            }
            finally
            {
                // Sets progress to full whether the conversion succeeded or failed.
                SetProgressBar(0, 100, 100);
            }
        }
    }
}

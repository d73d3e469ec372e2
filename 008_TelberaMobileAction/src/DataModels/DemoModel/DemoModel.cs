/*
 * Builds a fixed demo app definition in memory as a four-level tree: one app, its pages, each
 * page's rows and each row's columns. CreateDemoApp is the only public entry point; it calls
 * GetPages, which calls GetRows once per page, which calls one column builder per row. Four
 * instance counters supply the IDs: each level bumps its counter before building an item, and the
 * child builders read the parent's current counter to set their back-reference IDs. Each column
 * carries a tool configuration object serialized to JSON with Newtonsoft.Json, alongside a
 * ToolType value naming the kind of tool.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DataModels.DemoModel
{
    /// <summary>
    /// Holds only the ID counters, so an instance's output depends on how many items it has already
    /// built.
    /// </summary>
    public class DemoModel
    {
        /// <summary>
        /// The counters start at 0 and are only ever incremented, never reset. Each is bumped
        /// before its item is built, so on a fresh instance the first app, page, row and column all
        /// get ID 1, and a second CreateDemoApp call on the same instance continues from where the
        /// first left off.
        /// </summary>
        private int _appId;
        private int _pageId;
        /// <summary>
        /// Read by every column builder to fill WelralinRowId, so it must already hold the current
        /// row's ID when a builder runs.
        /// </summary>
        private int _rowId;
        /// <summary>
        /// Shared by all column builders; GetEvaluationPageButtons advances it twice because it
        /// emits two columns.
        /// </summary>
        private int _colId;

        /// <summary>
        /// Returns a one-item list holding the demo app with its full page tree attached. The app's
        /// own ID must be assigned before GetPages runs, because every page copies _appId into its
        /// WelralinAppId.
        /// </summary>
        public List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinAppItem> CreateDemoApp()
        {
            var appList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinAppItem>();
            // On a fresh instance this makes the app ID 1; a second call on the same instance
            // yields 2.
            _appId += 1;

            // Object initializer members are assigned in source order, so WelralinAppId is set
            // from the bumped counter before GetPages is evaluated for Pages.
            appList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinAppItem()
            {
                ClientId = 1,
                WelralinAppId = _appId,
                WelralinAppName = DemoApps.SJA.ToString(),
                WelralinAppSort = (short)1,
                Pages = GetPages(DemoApps.SJA)
            });

            return appList;
        }

        /// <summary>
        /// Only DemoApps.SJA has pages; for any other value the method returns an empty list.
        /// Within SJA the five pages are built in a fixed order: HomePage, WorkOrder, Library,
        /// Questions, Evaluation. On a fresh instance that gives page IDs 1 to 5.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinPageItem> GetPages(DemoApps app)
        {
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinPageItem>();

            if (app == DemoApps.SJA)
            {
                // The page counter is bumped before the initializer runs, so GetRows, evaluated
                // later inside the same initializer, sees this page's ID in _pageId and stamps it
                // onto every row.
                _pageId += 1;
                // Only this page sets MainPage to 1 and uses PageType.Normal; the other four use
                // MainPage 0 and PageType.Newly. The WelralinPageName values are the DemoPages
                // names that the tools' ActionPage strings refer to.
                returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinPageItem()
                {
                    WelralinAppId = _appId,
                    WelralinPageId = _pageId,
                    WelralinPageHelp = string.Empty,
                    WelralinPageName = DemoPages.HomePage.ToString(),
                    WelralinPageTitle = "Home Page",
                    MainPage = (byte)1,
                    WelralinPageType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.PageType.Normal,
                    Rows = GetRows(app, DemoPages.HomePage)
                });

                _pageId += 1;
                // Same pattern as the home page: bump the counter, then build the page so its rows
                // pick up the new ID.
                returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinPageItem()
                {
                    WelralinAppId = _appId,
                    WelralinPageId = _pageId,
                    WelralinPageHelp = string.Empty,
                    WelralinPageName = DemoPages.WorkOrder.ToString(),
                    WelralinPageTitle = "Work Order",
                    MainPage = 0,
                    WelralinPageType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.PageType.Newly,
                    Rows = GetRows(app, DemoPages.WorkOrder)
                });

                _pageId += 1;
                returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinPageItem()
                {
                    WelralinAppId = _appId,
                    WelralinPageId = _pageId,
                    WelralinPageHelp = string.Empty,
                    WelralinPageName = DemoPages.Library.ToString(),
                    WelralinPageTitle = "Libraries",
                    MainPage = 0,
                    WelralinPageType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.PageType.Newly,
                    Rows = GetRows(app, DemoPages.Library)
                });

                _pageId += 1;
                returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinPageItem()
                {
                    WelralinAppId = _appId,
                    WelralinPageId = _pageId,
                    WelralinPageHelp = string.Empty,
                    WelralinPageName = DemoPages.Questions.ToString(),
                    WelralinPageTitle = "Questions",
                    MainPage = 0,
                    WelralinPageType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.PageType.Newly,
                    Rows = GetRows(app, DemoPages.Questions)
                });

                _pageId += 1;
                returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinPageItem()
                {
                    WelralinAppId = _appId,
                    WelralinPageId = _pageId,
                    WelralinPageHelp = string.Empty,
                    WelralinPageName = DemoPages.Evaluation.ToString(),
                    WelralinPageTitle = "Evaluation Page",
                    MainPage = 0,
                    WelralinPageType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.PageType.Newly,
                    Rows = GetRows(app, DemoPages.Evaluation)
                });
            }


            // For SJA the list always holds exactly five pages.
            return returnList;
        }

        /// <summary>
        /// Builds the rows for one page of one app. It relies on the caller having just set _pageId
        /// to that page's ID, since each row copies it into WelralinPageId. Each row bumps _rowId
        /// before its initializer calls a column builder, so the columns get the new row ID. On a
        /// fresh instance the row IDs run: HomePage 1 and 2, WorkOrder 3, Library 4 to 7, Questions
        /// 8 to 14, Evaluation 15 to 20.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool> GetRows(DemoApps app, DemoPages page)
        {
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool>();

            // Any app other than SJA gets an empty row list.
            if (app == DemoApps.SJA)
            {
                // A page value with no case here falls through the switch and gets an empty list.
                switch (page)
                {
                    case DemoPages.HomePage:
                        // The first home row holds a single button whose ActionPage is the
                        // WorkOrder page.
                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 1,
                            Columns = GetSJAMainPageButton_WO()
                        });

                        // The second home row holds a single button whose ActionPage is the
                        // Library page.
                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 2,
                            Columns = GetSJAMainPageButton_WithoutWO()
                        });
                        break;
                    case DemoPages.Library:
                        // Loops over i = 1, 2, 3 to make three link rows with RowSort equal to i.
                        // Convert.ToInt16 on i's text turns the int into the short that RowSort
                        // takes; values this small always fit.
                        for (int i = 1; i < 4; i++)
                        {
                            _rowId += 1;
                            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                            {
                                WelralinPageId = _pageId,
                                WelralinRowId = _rowId,
                                RowSort = Convert.ToInt16(i.ToString()),
                                Columns = GetLibraryList(i)
                            });
                        }

                        // A fourth row follows the loop, holding a visible work order label bound
                        // to WO_NO.
                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 1,
                            Columns = GetWorkOrderNo(1)
                        });
                        break;
                    case DemoPages.WorkOrder:
                        // The WorkOrder page has a single row containing only the search bar.
                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 1,
                            Columns = GetWorkOrderSearch()
                        });
                        break;
                    // The RowSort values on this page run 3, then 1 to 5, then 2, so 1, 2 and 3
                    // each appear twice. Only WelralinRowId is unique per row.
                    case DemoPages.Questions:
                        // This row gets a visible work order label and is added before the
                        // question loop.
                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 3,
                            Columns = GetWorkOrderNo(1)
                        });

                        // Loops over i = 1 to 5, making five question rows with RowSort 1 to 5.
                        // Each passes i to GetQuestionList, which uses it for the tool name and
                        // the shown text.
                        for (int i = 1; i < 6; i++)
                        {
                            _rowId += 1;
                            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                            {
                                WelralinPageId = _pageId,
                                WelralinRowId = _rowId,
                                RowSort = Convert.ToInt16(i.ToString()),
                                Columns = GetQuestionList(i)
                            });
                        }

                        // The last Questions row holds the button that points to the Evaluation
                        // page.
                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 2,
                            Columns = GotoEvaluationPage()
                        });
                        break;
                    case DemoPages.Evaluation:
                        // The Evaluation page gets six rows with RowSort 1 to 6 in this order: a
                        // work order label, a yes/no evaluation, a signature, a
                        // consequence/probability element, two PDF buttons, and a button back to
                        // the home page.
                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 1,
                            Columns = GetWorkOrderNo(1)
                        });

                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 2,
                            Columns = GetText()
                        });

                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 3,
                            Columns = GetSignature()
                        });

                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 4,
                            Columns = GetElement()
                        });

                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 5,
                            Columns = GetEvaluationPageButtons()
                        });

                        // The final row on the page, holding the button whose ActionPage is the
                        // home page.
                        _rowId += 1;
                        returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinRowTool()
                        {
                            WelralinPageId = _pageId,
                            WelralinRowId = _rowId,
                            RowSort = 6,
                            Columns = GetEvaluationPageButton()
                        });
                        break;
                }
            }


            // Returns the rows in insertion order, which is also the order of their WelralinRowId
            // values.
            return returnList;
        }

        /// <summary>
        /// This and every other column builder follows the same sequence: bump _colId, build a tool
        /// config object, serialize it with JsonConvert into WelralinToolProperty, and tag the
        /// column with a ToolType matching that config class. Here that is WelralinButtonTool with
        /// ToolType.Button.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetSJAMainPageButton_WO()
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            // ActionPage is the DemoPages name as a string, so it matches the WelralinPageName
            // that GetPages gives the WorkOrder page.
            var tool = new DataModels.LocalConfigs.WelralinButtonTool()
            {
                ToolName = "Tool1",
                DisplayText = "Search Work Order",
                ActionPage = DemoPages.WorkOrder.ToString()
            };

            // WelralinRowId is read from the current _rowId, which GetRows bumped just before
            // calling this method.
            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.Button,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Builds the second home row's column: a button named Tool2 whose ActionPage is the
        /// Library page.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetSJAMainPageButton_WithoutWO()
        {
            var control = GetWorkOrderNo(1, false);
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            var tool = new DataModels.LocalConfigs.WelralinButtonTool()
            {
                ToolName = "Tool2",
                DisplayText = "Libraries",
                ActionPage = DemoPages.Library.ToString()
            };

            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.Button,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Builds one link-label column for the Library page. The id argument, 1 to 3 from GetRows,
        /// is folded into both the tool name and the display text, so id 2 gives ToolName "Tool2"
        /// and DisplayText "Library 2".
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetLibraryList(int id)
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            // A WelralinListButtonTool with Underline set is paired with ToolType.LinkLabel. Every
            // library link has the Questions page as its ActionPage.
            var tool = new DataModels.LocalConfigs.WelralinListButtonTool()
            {
                ToolName = $"Tool{id}",
                DisplayText = $"Library {id}",
                ActionPage = DemoPages.Questions.ToString(),
                Underline = true
            };

            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.LinkLabel,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Builds one yes/no question column. id, 1 to 5 from GetRows, yields names like
        /// "Question3" and text like "Question 3".
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetQuestionList(int id)
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            // Each question carries fixed "Yes"/"No" option labels and has the Evaluation page as
            // its ActionPage. It is paired with ToolType.RiskQuestion.
            var tool = new DataModels.LocalConfigs.WelralinRiskQuestionTool()
            {
                ToolName = $"Question{id}",
                DisplayText = $"Question {id}",
                RiskOptionYes = "Yes",
                RiskOptionNo = "No",
                ActionPage = DemoPages.Evaluation.ToString()
            };

            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.RiskQuestion,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Builds the WorkOrder page's single search bar column. It binds to the field name WO_NO,
        /// the same binding the work order labels use, and has the Library page as its ActionPage.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetWorkOrderSearch()
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            // ToolName "Tool1" here repeats names used by tools on other pages, so tool names are
            // not unique across the app.
            var tool = new DataModels.LocalConfigs.WelralinSearchBarTool()
            {
                ToolName = $"Tool1",
                ActionPage = DemoPages.Library.ToString(),
                BindingName = "WO_NO"
            };

            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.SearchBar,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Builds a work order label column; id only feeds the tool name, so id 1 gives "Tool1".
        /// isVisible defaults to true, so the calls in GetRows that pass only 1 produce a visible
        /// detail label.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetWorkOrderNo(int id, bool isVisible = true)
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            string property;
            // The flag picks both the serialized config class (WelralinDetailLabelTool or
            // WelralinHiddenLabelTool) and, further down, the matching ToolType. Both branches
            // bind to WO_NO.
            if (isVisible)
                property = Newtonsoft.Json.JsonConvert.SerializeObject(new DataModels.LocalConfigs.WelralinDetailLabelTool()
                {
                    ToolName = $"Tool{id}",
                    DisplayText = "Work Order",
                    BindingName = "WO_NO"
                });
            else
                property = Newtonsoft.Json.JsonConvert.SerializeObject(new DataModels.LocalConfigs.WelralinHiddenLabelTool()
                {
                    ToolName = $"Tool{id}",
                    BindingName = "WO_NO",
                    DisplayText = "test"
                });

            // The ToolType is chosen by the same isVisible test as the property above, so the JSON
            // and the type tag always agree.
            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = isVisible ? Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.Label : Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.HiddenLabel,
                WelralinToolProperty = property
            });

            return returnList;
        }

        /// <summary>
        /// Builds the Questions page's closing column: a "Next" button named Tool10 whose
        /// ActionPage is the Evaluation page.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GotoEvaluationPage()
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            var tool = new DataModels.LocalConfigs.WelralinButtonTool()
            {
                ToolName = $"Tool10",
                DisplayText = "Next",
                ActionPage = DemoPages.Evaluation.ToString()
            };

            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.Button,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Returns two PDF button columns for a single row, one with Preview true and one with
        /// Preview false. The second column needs its own _colId bump so the two columns get
        /// consecutive, distinct IDs under the same WelralinRowId.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetEvaluationPageButtons()
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            var tool1 = new DataModels.LocalConfigs.WelralinPdfButtonTool()
            {
                ToolName = $"Tool1",
                DisplayText = "Preview",
                Preview = true
            };
            var tool2 = new DataModels.LocalConfigs.WelralinPdfButtonTool()
            {
                ToolName = $"Tool2",
                DisplayText = "Create Report",
                Preview = false
            };

            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.Pdf,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool1)
            });

            // Without this second increment both PDF columns would share one WelralinColumnId.
            _colId += 1;
            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.Pdf,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool2)
            });

            return returnList;
        }

        /// <summary>
        /// Builds the last Evaluation row's button, named "tool3", whose ActionPage is the home
        /// page.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetEvaluationPageButton()
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            var tool = new DataModels.LocalConfigs.WelralinButtonTool()
            {
                ToolName = $"tool3",
                DisplayText = "Go to Main",
                ActionPage = DemoPages.HomePage.ToString()
            };
            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.Button,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Builds a yes/no evaluation column of ToolType.RiskEvaluation. Its EvaluationType is the
        /// name of the AutoFillTool.GIFS value as a string.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetText()
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            // This method, GetSignature and GetElement all serialize WelralinRiskEvaluationTool.
            // Only EvaluationType and the extra fields each one sets tell them apart.
            var tool = new DataModels.LocalConfigs.WelralinRiskEvaluationTool()
            {
                ToolName = $"tool20",
                DisplayText = "Has this happened?",
                RiskOptionYes = "Yes",
                RiskOptionNo = "No",
                EvaluationType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.AutoFillTool.GIFS.ToString()
            };
            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.RiskEvaluation,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Builds a signature-style evaluation column: EvaluationType is the AutoFillTool.Signature
        /// name, and SignatureLineWidth is given as the string "10" with ToolHeight 0.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetSignature()
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            var tool = new DataModels.LocalConfigs.WelralinRiskEvaluationTool()
            {
                ToolName = $"tool21",
                DisplayText = "What should be improved?",
                EvaluationType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.AutoFillTool.Signature.ToString(),
                SignatureLineWidth = "10",
                ToolHeight = 0
            };
            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.RiskEvaluation,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }

        /// <summary>
        /// Builds an element-style evaluation column whose EvaluationType is the
        /// AutoFillTool.Element name.
        /// </summary>
        private List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool> GetElement()
        {
            _colId += 1;
            var returnList = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool>();
            // ConsequenceList and ProbabilityList are comma-separated strings, not collections,
            // holding five entries each: letters A to E and digits 1 to 5.
            var tool = new DataModels.LocalConfigs.WelralinRiskEvaluationTool()
            {
                ToolName = $"tool22",
                DisplayText = "What should be improved?",
                EvaluationType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.AutoFillTool.Element.ToString(),
                ConsequenceList = "A,B,C,D,E",
                ProbabilityList = "1,2,3,4,5"
            };
            returnList.Add(new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.WelralinColumnTool()
            {
                WelralinRowId = _rowId,
                WelralinColumnId = _colId,
                WelralinToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.RiskEvaluation,
                WelralinToolProperty = Newtonsoft.Json.JsonConvert.SerializeObject(tool)
            });

            return returnList;
        }
    }
}

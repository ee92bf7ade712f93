/*
 * Builds fixed sample data for design-time views: hot key entries, named file-icon entries,
 * language items, alternating row colors and trees of colored items. Only GetDefaultViewNode keeps
 * state, caching its node in a static field. The other methods build new objects on each call,
 * though the list from GetViewNodes always includes that cached node. CreateGroupedTree uses the
 * list from GetColorItems as its first group. Both tree builders set each child's Id or Index
 * after the lists are assembled, so the numbers follow list order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;
namespace App.DesignData {
    public static class SampleData {
        /// <summary>
        /// Cache for GetDefaultViewNode. It stays null until the first call, then holds the one
        /// node that call builds for the rest of the process.
        /// </summary>
        private static LanguageItem defaultViewNode;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<HotKeyItem> GetSelectableItems() {
            return new List<HotKeyItem> {
                new HotKeyItem{Id="logColorsStart",Name="Start",IsUsable=true,IsSelectCtrl=true,IsSelectAlt=true,IsSelectShift=false,KeyCode=83},
                new HotKeyItem{Id="logColorsSend",Name="Send",IsUsable=true,IsSelectCtrl=true,IsSelectAlt=true,IsSelectShift=false,KeyCode=72},
                new HotKeyItem{Id="logColorsError",Name="Error",IsUsable=true,IsSelectCtrl=true,IsSelectAlt=true,IsSelectShift=false,Tag=System.Windows.Media.Colors.LawnGreen,KeyCode=70},
                new HotKeyItem{Id="logColorsDebug",Name="Debug",IsUsable=true,IsSelectCtrl=true,IsSelectAlt=true,IsSelectShift=false,Tag=0,KeyCode=79},
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<FileIconItem> GetNamedItems() {
            return new List<FileIconItem> {
                new FileIconItem{Id="21",Name="White"},
                new FileIconItem{Id="20",Name="WhiteSmoke"},
                new FileIconItem{Id="30",Name="Gainsboro"},
                new FileIconItem{Id="40",Name="LightGray"},
                new FileIconItem{Id="50",Name="Silver"},
                new FileIconItem{Id="61",Name="DarkGray"},
                new FileIconItem{Id="70",Name="Gray"},
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static LanguageItem GetDefaultViewNode() {
            // Built lazily. The first call creates and fills the node, and later calls return the
            // same instance. A change made through one caller's reference is therefore seen by
            // every later caller and in every GetViewNodes list.
            if (defaultViewNode == null) {
                defaultViewNode = new LanguageItem();
                defaultViewNode.Name = "White";
                defaultViewNode.Id = "logColorsStart";
                defaultViewNode.SetLanguage("logColorsStart");
                defaultViewNode.DisplayText = "textColorWhite";
            }
            return defaultViewNode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LanguageItem CreateSecondViewNode() {
            // Unlike the default node, this one is created fresh on each call, so edits to it are
            // not shared.
            var a = new LanguageItem(){Name="WhiteSmoke", Id="logColorsSend" };
            a.SetLanguage("logColorsSend");
            a.DisplayText = "textColorBlue";
            return a;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<LanguageItem> GetViewNodes() {
            List<LanguageItem> colors = new List<LanguageItem>();
            // Element 0 is the shared cached node and element 1 is new, so two calls return lists
            // that share their first item but not their second.
            LanguageItem white = GetDefaultViewNode();
            colors.Add(white);
            LanguageItem whiteSmoke = CreateSecondViewNode();
            colors.Add(whiteSmoke);
            return colors;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AlternatingRowColors CreateAlternatingRowColors() {
            // Each hex string goes through ParseColor. A malformed string makes ColorConverter
            // throw at run time instead of falling back to a default color.
            return new AlternatingRowColors(){AlternationEvenColor=ParseColor("#FF18085D"), AlternationOddColor=ParseColor("#FF062163"),
                MouseOverColor=ParseColor("#FF200973"), MouseSelectedColor=ParseColor("#FF3C05CF")
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static System.Windows.Media.Color ParseColor(string code) {
            // ConvertFromString returns object, so the result must be cast to Color.
            return (System.Windows.Media.Color)ColorConverter.ConvertFromString(code);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FontSizeItem CreateLabelledItem() {
            return new FontSizeItem(){Id = "_RegexPanel", Name = "Regex"};
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TreeItem CreateTreeSample() {
            // Root with an empty name, used as the container for the seven children built below.
            TreeItem ret = new TreeItem() { Name = "" };
            List<TreeItem> _children = new List<TreeItem>();
            TreeItem color1 = new TreeItem() {
                Id = 1,
                Name = "Send"
            };
            _children.Add(color1);
            TreeItem color2 = new TreeItem() {
                Name = "LawnGreen",
                Id = 2
            };
            _children.Add(color2);
            // Five colored leaves with Ids 100 to 104. They are appended after the two entries
            // above, so the root ends up with seven children in that order.
            List<TreeItem> _colors = new List<TreeItem>();
            var _colorLawnGreen = new TreeItem() {
                Name = "LawnGreen",
                Id = 100,
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.LawnGreen)
            };
            _colors.Add(_colorLawnGreen);
            var _colorTomato = new TreeItem() {
                Name = "Tomato",
                Id = 101,
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Tomato)
            };
            _colors.Add(_colorTomato);
            var _colorPink = new TreeItem() {
                Name = "Pink",
                Id = 102,
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Pink)
            };
            _colors.Add(_colorPink);
            var _colorViolet = new TreeItem() {
                Name = "Violet",
                Id = 103,
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Violet)
            };
            _colors.Add(_colorViolet);
            var _colorBlack = new TreeItem() {
                Name = "Black",
                Id = 104,
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Black)
            };
            _colors.Add(_colorBlack);
            _children.AddRange(_colors);
            foreach(var color in _colors) {
                DebugOutput.Write(color.IconColor);
            }
            ret.Children = _children;
            // Index records each child's position in the final list, separate from its Id. Send
            // gets 0, the first LawnGreen (Id 2) gets 1, the second LawnGreen (Id 100) gets 2,
            // Tomato (Id 101) gets 3 and Black (Id 104) gets 6.
            for(int i = 0; i < ret.Children.Count; i++) {
                ret.Children[i].Index = i;
            }
            return ret;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TreeItem CreateGroupedTree() {
            // A fresh list of ten colors that becomes the children of the first group. Because the
            // list is new on every call, the Id rewrite below never changes another caller's
            // items.
            var logColorDefines = GetColorItems();
            List<TreeItem> _colors = new List<TreeItem>();
            // These four entries and the single IQRULE entry are built without Ids. The loop below
            // assigns them.
            _colors.Add( new TreeItem() {
                Name = "Tomato",
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Red)
            });
            _colors.Add(new TreeItem() {
                Name = "LawnGreen",
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.LawnGreen)
            });
            _colors.Add(new TreeItem() {
                Name = "Blue",
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Blue)
            });
            _colors.Add(new TreeItem() {
                Name = "Violet",
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Violet)
            });
            List<TreeItem> _IQRULE = new List<TreeItem>();
            _IQRULE.Add(new TreeItem() {
                Name = "Transparent",
                IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Transparent)
            });
            var ret = new TreeItem() { Name = "", Children = new List<TreeItem>() {
                new TreeItem() {Id=1, Name = "Color",Children= logColorDefines },
                new TreeItem() {Id=2, Name = "Border", Children =_colors },
                new TreeItem() {Id=3, Name = "IQRULE", Children =_IQRULE},
            }};
            // Each group gets the same GroupStyleType. Its children are renumbered as group Id
            // times 100 plus position, overwriting any Id they had. Color children become 100 to
            // 109, Border children 200 to 203 and the single IQRULE child 300. A group with more
            // than 100 children would get Ids that run into the next group's range.
            foreach (var menuItem in ret.Children) {
                menuItem.GroupStyleType = GroupStyle.Separator;
                // j is reset for each group, so numbering restarts at 0 inside every group.
                int j = 0;
                foreach(var color in menuItem.Children) {
                    color.Id = menuItem.Id * 100 + j;
                    j++;
                }
            }
            return ret;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TreeItem> GetColorItems() {
            return new List<TreeItem>() {
                new TreeItem() {
                    Name = "LawnGreen",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.LawnGreen)
                },
                new TreeItem() {
                    Name = "Tomato",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Tomato)
                },
                new TreeItem() {
                    Name = "Pink",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Pink)
                },
                new TreeItem() {
                    Name = "Violet",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Violet)
                },
                new TreeItem() {
                    Name = "Black",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Black)
                },
                new TreeItem() {
                    Name = "Blue",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Blue)
                },
                new TreeItem() {
                    Name = "White",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.White)
                },
                new TreeItem() {
                    Name = "Yellow",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Yellow)
                },
                new TreeItem() {
                    Name = "SandyBrown",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.SandyBrown)
                },
                new TreeItem() {
                    Name = "Aquamarine",
                    IconColor = ColorConverterHelper.Convert(System.Drawing.Color.Aquamarine)
                }
            };
        }
    }
}

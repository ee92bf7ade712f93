/*
 * Holds the program's English user-interface text as public static string fields of one static
 * class, which other code reads by field name, for example UiStrings.menuExit. The fields have no
 * initializers; the static constructor fills them in one pass of literal assignments, and the
 * runtime runs it once, before the first read or write of any field, so ordinary reads never see
 * an unset field. The fields are neither const nor readonly, so any code may overwrite a value
 * later, and every reader picks up whatever value the field holds at the moment of the read. The
 * class formats, trims and checks nothing: counts, ranges and limits that appear in the text exist
 * only as words.
 */
using System;

namespace Localization2
{
	/// <summary>
	/// Declared static, so it can be neither instantiated nor inherited. Its only state is the
	/// field set below, one copy shared by all code that touches the class.
	/// </summary>
	public static class UiStrings
	{
		/// <summary>
		/// The runtime runs this once, under its type-initialization lock, so threads that reach
		/// the class at the same time wait for it to finish rather than reading null. Because the
		/// class has an explicit static constructor, the type is not marked beforefieldinit, and
		/// initialization happens exactly at first access rather than at a point the runtime
		/// chooses. Every statement assigns a string literal, which cannot throw, so a
		/// TypeInitializationException from this body is not expected. The order of the assignments
		/// has no effect, since none reads another field.
		/// </summary>
		static UiStrings()
		{
			// Section titles come first. about and menuAbout hold the same text but are separate
			// fields, so rewording one leaves the other unchanged.
			UiStrings.folderManager = "Folder Manager";
			UiStrings.driveManager = "Drive Manager";
			UiStrings.fileManager = "File Manager";
			UiStrings.overlayManager = "Overlay Manager";
			UiStrings.wallpaper = "Wallpaper";
			UiStrings.about = "About";
			// Column-header texts. colFolderStyle is "Style" and colFileStyle is "Style " with a
			// trailing space, so the two differ under ordinal equality or as dictionary keys and
			// become equal only after Trim. colStatue also keeps a trailing space.
			UiStrings.colFolderStyle = "Style";
			UiStrings.colStyleName = "Style Name";
			UiStrings.colFolderName = "Folder Name";
			UiStrings.colSettingTime = "Setting Time";
			UiStrings.colStatue = "Statue ";
			UiStrings.colFileStyle = "Style ";
			UiStrings.colFileName = "File Name";
			UiStrings.colOverlayIcon = "Overlay Icon";
			UiStrings.colOverlayPath = "Overlay Path";
			UiStrings.colColor = "Color";
			UiStrings.colMarkName = "Mark Name";
			// From here on many messages end with a space after their punctuation. That space is
			// part of the value: it survives concatenation, shows up in a length check, and makes
			// an equality test against the untrimmed text fail.
			UiStrings.helpFileNotExit = "Help file does not exit";
			UiStrings.deleteRecord = "Are you sure to delete selected record?";
			UiStrings.selectDrive = "Please select a drive! ";
			UiStrings.selectFolder = "Please select a folder! ";
			UiStrings.selectFile = "Please specify the file! ";
			UiStrings.fileTypeError = "File type not support! ";
			UiStrings.fileNotExit = "File does not exit! ";
			// The counts 5 and 50+ in these three messages are literal text. Nothing in this class
			// ties them to a real limit, so any change to a trial or registration limit means
			// editing these strings by hand to keep them in step.
			UiStrings.fileTrialFormatRange = "VIP file allows up to 5 .there was are 50+ here, don't miss it! ";
			UiStrings.fileRegNotPermission = "Software not registered. No access, more than 5 set has failed. Please register or purchase. ";
			UiStrings.fileNotTrialPermission = "Software not registered, 5 times limit, Please register. ";
			// Text only. No file check happens here; the message wording is all this field
			// defines.
			UiStrings.fileErrorFormat = "The selected file is not the official Colors for window file. ";
			UiStrings.settingFolder = "Folder settings";
			UiStrings.settingFile = "File settings";
			UiStrings.settingFileMark = "File Mark Settings";
			UiStrings.restoreDefault = "Restore default";
			UiStrings.choseStyle = "Select a style, more for you. ";
			// Ends with a colon and no trailing space, so text placed right after it needs its own
			// separator.
			UiStrings.choseTheme = "To change your preferences:";
			UiStrings.tipFeedback = "Feedback";
			UiStrings.tipChoseTheme = "Select theme color";
			UiStrings.tipMainMenu = "Main menu";
			UiStrings.tipMin = "Minimize";
			UiStrings.tipMax = "Maximize";
			// tipClosed, menuExit and sysClosed all hold "Close" as three independent fields; a
			// change to one wording does not spread to the others.
			UiStrings.tipClosed = "Close";
			UiStrings.menuSetting = "Setting";
			UiStrings.menuWebsite = "Colors Online";
			UiStrings.menuRepair = "Repair";
			UiStrings.menuCheckUpdate = "Checking For updates";
			UiStrings.menuHelper = "Help help";
			UiStrings.menuAbout = "About";
			UiStrings.menuExit = "Close";
			// menuMain repeats tipMainMenu's text; they are kept apart so a tooltip and a menu
			// entry can be reworded independently.
			UiStrings.menuMain = "Main menu";
			UiStrings.menuMoreSetting = "More setting";
			UiStrings.menuFeedback = "feedback ";
			// Failure messages for the setting operations. settingIconOverlayFailed mentions
			// administrator rights only as wording; this class does not check privileges.
			UiStrings.settingFolderFailed = "Folder set wrong, please refresh and try again. ";
			UiStrings.settingFileFailed = "The file suffix update error, please refresh and try again. ";
			UiStrings.settingDriveFailed = "Disk drive set wrong. ";
			UiStrings.settingIconOverlayFailed = "Folder icon setting error, need administrator rights. ";
			UiStrings.settingAutoRun = "Use Windows initialization, please restart later. ";
			// Values follow the assignments, not the field names. ok holds "Yes" and cancel holds
			// "No", while yes holds lowercase "yes". no and cancel share the same text, so choose
			// the field by the text a control should show.
			UiStrings.ok = "Yes";
			UiStrings.cancel = "No";
			UiStrings.yes = "yes";
			UiStrings.no = "No";
			UiStrings.color = "Color";
			UiStrings.icon = "Icon";
			UiStrings.moreInfoByOrCode = "Scan code see more details";
			// sysTitle and sysSetting hold identical text in two fields.
			UiStrings.sysTitle = "System Settings";
			UiStrings.sysFolderRightMenu = "Folder right menu";
			UiStrings.sysFileRightMenu = "File right menu";
			UiStrings.sysDriveRightMenu = "Drive right menu";
			UiStrings.sysIconOverlay = "Icon overlay";
			UiStrings.sysOverlayHandlernInfo = "Set the folder icon overlay";
			UiStrings.sysfileRename = "Batch renaming";
			UiStrings.sysfileRenameTip = "Selected folder, select multiple files bulk rename. ";
			UiStrings.sysExplorerReset = "Restart the explorer setting take effect. ";
			// sysVipEffectTip states a condition about registered users as plain text; the field
			// carries no flag or check.
			UiStrings.sysVipEffect = "Animation effect";
			UiStrings.sysVipEffectTip = "VIP function only supports registered users.";
			UiStrings.sysService = "Background Settings";
			UiStrings.sysServiceTip = "Service is running, can be more responsive.";
			UiStrings.sysDefault = "Silent installation";
			UiStrings.sysDefaultTip = "Silent installation without confirmation messages.";
			// sysBtnDefault repeats restoreDefault's text. sysBtnOk and sysBtnYes differ from ok
			// and yes in case and wording, so the two button sets are not interchangeable.
			UiStrings.sysBtnDefault = "Restore default";
			UiStrings.sysBtnOk = "Ok";
			UiStrings.sysBtnCancle = "Cancel";
			UiStrings.sysBtnYes = "Yes";
			UiStrings.sysBtnNo = "No";
			UiStrings.sysBtnApply = "Apply";
			// Labels for the folder-icon storage choices that follow: current folder, program path
			// and exclusive path, each a separate field.
			UiStrings.sysFolderIconPath = "Folder icon storage location";
			UiStrings.sysCurrentFolder = "Current folder";
			UiStrings.sysCacheFolder = "Program path";
			UiStrings.sysOwnerFolder = "Exclusive path";
			UiStrings.sysCacheFolderInfo = "How to get ico, icolayout.ico, desktop. ini file with each folder. ";
			UiStrings.sysClosed = "Close";
			// sysAutoRun is a short label; settingAutoRun above carries the longer message text.
			UiStrings.sysAutoRun = "Boot initialization";
			UiStrings.fileDefaultIcon = "File type built-in icon ";
			UiStrings.sysCheckUpdate = "Auto Update";
			UiStrings.sysVirtualDrive = "Whether to allow virtual drives";
			// Language is only a label here. This class holds one fixed set of English values and
			// does not switch between languages itself.
			UiStrings.sysLanguage = "Language";
			UiStrings.sysFontSize = "Font Size";
			UiStrings.sysApplyAnimation = "Animation";
			UiStrings.sysSimpleRightMenu = "Simple right-click menu";
			UiStrings.sysSimpleRightMenuTip = "Not displayed: more Colors right-click the folder mouse menu item";
			UiStrings.sysLeftNavigation = "Navigation Menu";
			UiStrings.sysMyComputer = "My Computer";
			// C# names are case-sensitive, so Small, Normal and Large are distinct from any
			// lowercase field. Normal and the later field normal hold the same text yet are two
			// separate fields.
			UiStrings.Small = "Small";
			UiStrings.Normal = "Normal";
			UiStrings.Large = "Large";
			UiStrings.sysResatExplorer = "Restart Explorer";
			// Four status texts for a file or folder entry. fileStatueNormal and Normal hold equal
			// text, but comparing them says nothing about which field a caller used.
			UiStrings.fileStatueNoExist = "Path does not exit";
			UiStrings.fileStatueSysNormal = "System default, please select modify property";
			UiStrings.fileStatueNormal = "Normal";
			UiStrings.fileStatueUpdate = "Updated Properties";
			UiStrings.choseFileFolder = "Files or paths";
			UiStrings.chosePath = "Select Path";
			// chosePathEmpty covers an empty selection and chosePathError an invalid one. The
			// choice between them lies with the caller; this class performs no path test.
			UiStrings.chosePathEmpty = "You have not specified the file or folder path to clear. ";
			UiStrings.chosePathError = "Not a valid file or folder path to! ";
			UiStrings.noPermissionToUser = "No operating permission, please open the right menu set, such as problems, please reset the permissions to the USERS group. ";
			UiStrings.permissionNoMark = "Permissions were not changed, operation done. ";
			UiStrings.noPermissionMark = "Clean folder ico file failed! Please login with administrator authority and try again. ";
			UiStrings.messResetDefault = "Resume settings. ";
			// sysSetting duplicates sysTitle; sysFastSetting holds "Setting", the same as
			// menuSetting and setting.
			UiStrings.sysSetting = "System Settings";
			UiStrings.sysOther = "Other Settings";
			UiStrings.sysRightMenu = "Right-click menu";
			UiStrings.sysFastSetting = "Setting";
			UiStrings.sysColorSetting = "Skin Settings";
			UiStrings.sysOneSetting = "One key set";
			UiStrings.sysOneClean = "Clean up";
			// Style-editor labels. styleColor and styleIcon repeat color and icon but are kept
			// apart, so a change to the editor wording leaves the generic labels as they are.
			UiStrings.styleTitleChose = "Icon repository, a variety of features. ";
			UiStrings.styleMore = "More Settings";
			UiStrings.styleChose = "Choose";
			UiStrings.styleUpdate = "Update";
			UiStrings.styleEdit = "Edit";
			UiStrings.styleAdd = "Add";
			UiStrings.styleCancelEdit = "Cancel edit";
			UiStrings.styleColor = "Color";
			UiStrings.styleIcon = "Icon";
			UiStrings.styleGroup = "Folder Group";
			UiStrings.styleName = "Name";
			UiStrings.styleIconPath = "Icon path";
			UiStrings.styleBrowse = "Browse";
			UiStrings.folderGroupDefault = "General Status";
			UiStrings.folderGroupLove = "Luhuanyijuan State";
			UiStrings.folderGroupOther = "Other States";
			// folderNoExit, fileNotExit, helpFileNotExit and fileStatueNoExist share one wording
			// pattern across four fields; a spelling change has to be made in each of them.
			UiStrings.folderNoExit = "Folder does not exit! ";
			UiStrings.sysExit = "Exit";
			UiStrings.sysHide = "Hide";
			UiStrings.choseMarkStyle = "Choose a file selection style";
			UiStrings.updateInfo = "Have a new software version! ";
			UiStrings.repairTitle = "Repair Module";
			// repairTip describes re-registering COM components as text only; nothing in this
			// class registers anything.
			UiStrings.repairTip = "Click the Fix button, re-register COM components. ";
			UiStrings.fileFormat = "Please select the .style or .icon file! ";
			// A long single-line string with no line breaks, so any wrapping depends entirely on
			// the control that shows it.
			UiStrings.repairRemark = "Tip: Configure the icon repair mechanism: code is uploaded to Git, only the configure the icon directory (which represents the only changes will be released, program executable files are released automatically by Git could merge remote and local changed-files to your local machine). ";
			UiStrings.iconThumbnail = "Thumbnail";
			UiStrings.installed = "Installed";
			UiStrings.btnDelete = "Delete";
			// Contains \r\n pairs, so it spans several lines in a multiline label or message box,
			// and it holds literal braces around GUID-style text. Passing it as the format
			// argument of string.Format would throw FormatException, because the braces are not
			// doubled; pass it as an argument instead. The closing note says the setting affects
			// only some menu entries, and that limit is plain wording too.
			UiStrings.win10Menu = "Specify a right-click menu (do not show more) example: {} \r\n    \"Win10 right-click menu to specify the role of the\": \"\", \r\n    \"Delete\": \"{e5bb46c4-986f-11e9-bc1a-806e6f6e6963}\",\r\n    \"Delete permanently\": \"{9f5c5a84-986f-11e9-b1d3-806e6f6e6963}\",\r\n    \"Copy path\": \"{9f5c5a85-986f-11e9-b1d3-806e6f6e6963}\",\r\n    \"Terminal Window Here\": \"{9f5c5a83-986f-11e9-b1d3-806e6f6e6963}\",\r\n    \"Edit Visualparadigm\": \"{9efd5939-7145-11ed-8d6a-c49ded600399}\"\r\n}.\r\nThis feature is only effective for some right-click menu options. ";
			UiStrings.messDeleteEmpty = "Not selected ico icon is set. ";
			UiStrings.messUpdateEmpty = "No ico icon information should be updated. ";
			UiStrings.cannotOpenNoExitPath = "Invalid path, explorer cannot open. ";
			// Title texts for message boxes, separate from the message bodies: default, error and
			// warning.
			UiStrings.messDefaultTitle = "System Message";
			UiStrings.messErrorTitle = "Exception message";
			UiStrings.messWarningTitle = "Warning";
			UiStrings.messPleaseSelect = "Please select the file or folder to set! ";
			UiStrings.messSettingFail = "Set up failure! ";
			// \r\n\r\n leaves one blank line before the closing prompt. \' inside a regular string
			// literal is the same character as a plain apostrophe. The count 13 is part of the
			// wording only.
			UiStrings.messRightMenuAsk = "When the number of side right mouse menu item more than 13, windows put into the [Show more options]. This item be translated prior to the custom addressed. If you don\'t have to translate the menu，please check the option. \r\n\r\nPrompt: This change will be disabled.";
			UiStrings.messDriveNotAllowOperation = "Drive don\'t allow custom style. ";
			// Confirmation and selection prompts; several end with "! " and a trailing space, as
			// noted earlier.
			UiStrings.messCopySucessful = "Copy successfully! ";
			UiStrings.messSelectColor = "Please select the color you want to change! ";
			UiStrings.messSelectIcon = "Please select the Icon you want to change! ";
			UiStrings.messSelectGroup = "Please select the group you want to change! ";
			UiStrings.messNameCannotEmpty = "Style name cannot be empty! ";
			UiStrings.messEffectsCannotEdit = "Can not edit animated effects icon, you can cancel the animation effect and then modify. ";
			// Update-check messages: a new version found, already the latest, or a failed fetch.
			// The choice among them is made by the caller; no network call happens here.
			UiStrings.messCheckNewVersion = "Find online version, do you want to upgrade? ";
			UiStrings.messLatestVersion = "Congratulations! You already have the latest version. ";
			UiStrings.messCheckVersionFail = "Failed to fetch from the network version of the message, please try again later. ";
			UiStrings.messAskOpenVersionUrl = "Colors are for windows run on the official website to download the latest version. Do you want if immediately? ";
			UiStrings.messOpenVersionUrl = "Open the download page. If the page can not open, Please copy us manually to your browser and visit.";
			UiStrings.messUpdateContent = "Update the contents:";
			// Registration result texts. Like the rest, they describe outcomes without holding any
			// registration state.
			UiStrings.messRegSucessfulDetail = "Registration information saved successfully! You can now run the software, if you need to run on other machines, you will regenerated the code.";
			UiStrings.messRegFormatError = "Registration format error, please enquiry our Admin for right operating code.";
			UiStrings.messUserNameCannotEmpty = "Username cannot be empty, please enter again.";
			UiStrings.messKeyCannotEmpty = "Authentication code cannot be empty, please enter again.";
			UiStrings.messCannotRunNoNetwork = "Validate software cannot run without network!";
			UiStrings.messContactAdmin = "The public release version of software cannot occur. Please contact the administrator for authorised version. ";
			// Version-history entries. The version number is plain text at the start of each
			// value, so nothing in this class can sort or compare them by version.
			UiStrings.HistoryVersion = "History";
			UiStrings.Version101 = "1.0.1. Initial version.";
			UiStrings.Version102 = "1.0.2. Modify the mouse context menu first level and the second menu style.";
			UiStrings.Version103 = "1.0.3. Add a class of some folder style.";
			UiStrings.Version105 = "1.0.5. Issued by Sam Taylor.";
			UiStrings.Version106 = "1.0.6. Fix for some error. ";
			UiStrings.Version107 = "1.0.7. Language localization. ";
			UiStrings.menuInstalAsk = "Are you sure to install the new software and delete old version? (Historical information will be inherited)";
			// @ makes add a verbatim identifier; the field is named add, and callers may write
			// UiStrings.add or UiStrings.@add.
			UiStrings.@add = "Add";
			// copyAdd ends with a space, while add does not.
			UiStrings.copyAdd = "Add copy ";
			UiStrings.update = "Update";
			UiStrings.delete = "Delete";
			UiStrings.addChild = "Add Submenu";
			UiStrings.menuIndex = "Pretreatment index";
			UiStrings.menuName = "Menu name";
			UiStrings.menuIcon = "Menu icon";
			UiStrings.iconType = "Icon Type";
			UiStrings.iconColor = "Icon color";
			UiStrings.iconPath = "Icon path";
			// deleteConfirm is a short label; deleteRecord and askDeleteItem hold the longer
			// confirmation questions.
			UiStrings.deleteConfirm = "Confirm Delete";
			UiStrings.menuEnable = "Enable";
			UiStrings.selectIconType = "Please select the icon type! ";
			UiStrings.selectColor = "Need to add color! ";
			UiStrings.selectIcon = "Need to add ico icon!";
			UiStrings.menuNameEmpty = "Please set the menu name! ";
			UiStrings.duplicateName = "Duplicate naming, please replace the name! ";
			// userSetting and changePassword begin the account-menu labels; changePassword and
			// updatePassword later hold the same text.
			UiStrings.userSetting = "Settings";
			UiStrings.changePassword = "Change Password";
			UiStrings.logout = "Logout";
			// Column headers for a machine list. colDelete repeats delete and btnDelete in a
			// fourth field.
			UiStrings.colNum = "No.";
			UiStrings.colComputer = "Computer";
			UiStrings.colSystem = "System";
			UiStrings.colTime = "Time";
			UiStrings.colDelete = "Delete";
			// selectVideoPath and selectScreen hold identical text in two fields.
			UiStrings.selectVideoPath = "Please select a screen background source! ";
			UiStrings.videonotExitPath = "Selected path does not exist! ";
			UiStrings.videoPath = "Wallpaper resources: ";
			UiStrings.preview = "Preview";
			UiStrings.mute = "Mute";
			UiStrings.save = "Save";
			UiStrings.setting = "Setting";
			UiStrings.stop = "Stop";
			UiStrings.selectScreen = "Please select a screen background source! ";
			// Labels and states for the registration screen. hadReg and noReg form a pair of
			// status texts, and regSucessful and regOK are separate result labels.
			UiStrings.softReg = "Software Registration";
			UiStrings.regMachineCode = "Current machine code";
			UiStrings.regCopyToClipboard = "Copy to Clipboard";
			UiStrings.regUser = "Reg User";
			UiStrings.regKey = "Reg key";
			UiStrings.regUserType = "Authorization Type";
			UiStrings.regUserPower = "Authorised Status";
			UiStrings.regExpiryDate = "Expiry Date";
			UiStrings.regSucessful = "Authorised Sucessfully";
			UiStrings.regOK = "Done";
			UiStrings.regReset = "Reset";
			UiStrings.hadReg = "Resigned";
			UiStrings.noReg = "Unauthorised";
			UiStrings.payNow = "Buy Now";
			UiStrings.regSendAdmin = "Reg Code sended to Admin";
			UiStrings.getRegCodeByOrCode = "scan the code to apply for registration code";
			UiStrings.webChartInfo = "Scanning code see more product information";
			// The three edition labels below share a "V." prefix, which payMoney1 and payMoney3
			// leave out, so their texts are not equal.
			UiStrings.versionProduct = "Product Version";
			UiStrings.versionTrial = "V.Trial Version";
			UiStrings.versionBuy = "V.Deluxe Version";
			UiStrings.versionCustomMade = "V.Custom Version";
			UiStrings.noPermission = "Permission denied";
			// regSucessfulInfo2 begins with the exact text of regSucessfulInfo1 and then adds a
			// sentence. Editing the first does not update the second.
			UiStrings.regSucessfulInfo1 = "Your request has been sent to the administrator, please contact to open authorization or wait for automatic authorization.";
			UiStrings.regSucessfulInfo2 = "Your request has been sent to the administrator, please contact to open authorization or wait for automatic authorization. You can obtain the joint scan code by WeChat, and then send it to the administrator for authentication.";
			UiStrings.regSucessfulInfo3 = "If the software signature is not available, please notify the administrator to regenerate the signature again in the background and re-authorise the new machine code.";
			// Names of payment services shown as choices. The field names and their values differ
			// in form, so search by value when looking for where a label comes from.
			UiStrings.zhifubao = "AliPay";
			UiStrings.weixin = "WeChat";
			UiStrings.buyType = "Purchase Option";
			UiStrings.buyOverall = "Full Version";
			UiStrings.buyCombination = "Gift Version";
			// payMoney is a column or field label; payMoney1 through payMoney3 are option texts.
			UiStrings.payMoney = "Pay Amount";
			UiStrings.payMoney1 = "Deluxe Version";
			UiStrings.payMoney2 = "Buy together, Free Custom Style to your company members, don\'t miss!";
			UiStrings.payMoney3 = "Custom Version";
			UiStrings.payPlatform = "Pay Platform";
			UiStrings.selectPayPlatform = "Please select the platform to pay! ";
			UiStrings.currentVersion = "Current Edition";
			UiStrings.priceUnit = "Pricing Model";
			// The percentages and the nine-person group rule in these long texts are only words;
			// this class computes no price, group size or permission.
			UiStrings.customText = "Dedicated software can increase the level of personal work efficiency by 25% and group productive by up to a combined 50%. Supporting members of your group are entitled to use free software in stock, and you can use through the administrator settings permissions group (mutually exclusive between SVIP member and enterprise custom version, respectively, with different permissions and stock purchase, if required, please call us again for more details).";
			UiStrings.groupBuyingText = "Buy together, you can enjoy the 9-Folks, free-custom-style service, subject to request by you Group to buy together the number of subscribers, each 9-Folks, you can free custom style icon 1 (supporting background through Group join the new members, each new member needs to request to buy together the number of persons 9, can be added again 1 group of subscriber \'free custom style icon\'); and you can use the administrator set up in your group member permissions.";
			UiStrings.svipText = "SVIP Members: the dedicated software is the highest purchase system authorization level, activated upon successful payment.";
			UiStrings.blackUserInfo = "! Your account has been banned for using the software, please contact our administrator. ";
			// login and logining hold different texts ("Login" and "Sign In"), so they label
			// different controls.
			UiStrings.login = "Login";
			// loginName and userName both hold "Login Name"; loginNameTip lists accepted forms as
			// text without validating input.
			UiStrings.loginName = "Login Name";
			UiStrings.loginNameTip = "Email/registered mobile phone number/current user name";
			UiStrings.newVerifyCode = "Refresh the verification code";
			UiStrings.forgetType = "Forget login name and password";
			UiStrings.logining = "Sign In";
			UiStrings.autoLogin = "Auto Login";
			UiStrings.rememberPassword = "Remember Me";
			UiStrings.retrievePassword = "Retrieve Password";
			UiStrings.registerUser = "Registered user";
			UiStrings.verifyCode = "Verification code";
			UiStrings.verifyCodeError = "Verification code error, please re-enter! ";
			UiStrings.repeat = "again";
			UiStrings.loginEqu = "login to them!";
			// myComputer and sysMyComputer hold equal text as two fields.
			UiStrings.myComputer = "My Computer";
			UiStrings.personalInfo = "Personal Information";
			UiStrings.userName = "Login Name";
			UiStrings.reg = "Registration type";
			UiStrings.regTime = "registered time";
			UiStrings.displayName = "Nickname";
			UiStrings.updateImage = "Modify Headshot";
			UiStrings.selectImage = "Choose Headshot";
			UiStrings.infoUpdate = "Update Bassic Information";
			UiStrings.email = "Email Address";
			UiStrings.emailOrPhone = "Email Address/Phone Number";
			UiStrings.telPhone = "Phone Number";
			// Gender options male and female are plain labels; no value is mapped or stored here.
			UiStrings.sex = "Gender";
			UiStrings.male = "Male";
			UiStrings.female = "Female";
			UiStrings.sucessful = "Successfully";
			UiStrings.fail = "Failed";
			UiStrings.retrieveSucessful = "Retrieve Password Successfully";
			UiStrings.regDoneSucessful = "Registered Successfully";
			UiStrings.password = "Password";
			UiStrings.updatePassword = "Change Password";
			UiStrings.oldPassword = "Old Password";
			UiStrings.newPassword = "New Password";
			UiStrings.confirmPassword = "Confirm Password";
			// formatError, cannotEmpty and fileFormatErrorReason are short fragments, and
			// cannotEmpty starts in lowercase, so it reads as a phrase meant to follow other text.
			UiStrings.imagePath = "The picture address";
			UiStrings.formatError = "Format Error";
			UiStrings.cannotEmpty = "cannot empty";
			UiStrings.getNewEmailMessage = "Restore password information to [scan the code to get], please visit!";
			UiStrings.getNewTelphoneMessage = "The recovery of password information has generated a link to access [scan the code to get it], please note that the check!";
			UiStrings.passwordsDonotMatch = "Password mismatch! ";
			// The 6 and 6–25 limits live only in the wording. If a length check changes, these
			// strings have to be edited to match.
			UiStrings.passwordLessThan6Digits = "Password must not be less than 6 digits! ";
			UiStrings.passwordLengthNotMatch = "Password length must be between 6-25 characters! ";
			// The 4–25 user-name range is text only; nothing here enforces it.
			UiStrings.usernameLengthNotMatch = "User name length must 4-25 between characters! ";
			UiStrings.passwordNeedRelogin = "Password change succeeded, you will directly logout account! ";
			// Asks a yes-or-no question, so it pairs with whatever buttons the caller shows.
			UiStrings.askRemoveMachine = "If not modify the machine code, the authorization will directly prevail, continue?";
			UiStrings.getVerifyCode = "Get verification code";
			UiStrings.nextText = "Next";
			UiStrings.lastText = "Last";
			UiStrings.done = "Done";
			UiStrings.timeRetry = "second can be reacquired";
			UiStrings.compareError = "The first 0 digits the password does not match the second, please re-enter";
			UiStrings.lengthError = "The length of the the password letters can not be less than 6";
			// The count in this text is a literal character within the string and not a value
			// filled in at run time.
			UiStrings.moreThanMaxCount = "Single page can display 0 icons, and therefore not look forward to more ambitious, Support: not recommended file >";
			UiStrings.markManager = "ico icon markers";
			UiStrings.navigationMenu = "Navigation menu";
			UiStrings.builtInIcons = "Built-in icons";
			UiStrings.advancedFunction = "Advanced features";
			UiStrings.noLoginNeedLogin = "You are not logged in and cannot use advanced features. ";
			UiStrings.noLogin = "Not login";
			// A message about a registration failure when a shortcut key is already taken; the key
			// test itself is done elsewhere.
			UiStrings.shortcutKeyCccupied = "Selected shortcut key conflict is already in use, or by another program or window management, iconsregister failed! ";
			UiStrings.customColors = "Custom Color";
			UiStrings.commonColors = "Common Color";
			UiStrings.pleaseSelectDeleteItem = "Please select the deleted menu item! ";
			UiStrings.menuType = "Menu type";
			UiStrings.noPreView = "No preview";
			UiStrings.clickOrDragAdd = "Click or drag the file to the current window to add";
			// normal, stretch and cut label layout choices; normal duplicates the capitalized
			// Normal.
			UiStrings.normal = "Normal";
			UiStrings.stretch = "Stretch";
			UiStrings.cut = "Cut";
			UiStrings.forExampleTxt = "for example: TXT";
			// fileFormatErrorReason and formatError are similar but separate texts.
			UiStrings.fileFormatErrorReason = "File Format Error";
			UiStrings.rename = "Rename";
			UiStrings.iconNewName = "New Name";
			UiStrings.selectDisplay = "Select Display";
			UiStrings.autoUpdate = "Auto update";
			UiStrings.iconSetting = "Icon Setting";
			UiStrings.iconMarkSetting = "Icon marking settings";
			UiStrings.markName = "Mark Name";
			UiStrings.iconName = "Icon Name";
			UiStrings.historicalVersion = "Historical Version";
			// The 10 here is text; it is not a constant that code can read.
			UiStrings.maxSettingCount = "The maximum number of settings is 10";
			// The final assignment. askDeleteItem and deleteRecord are separate confirmation
			// questions with different wording.
			UiStrings.askDeleteItem = "Are you sure you want to delete?";
		}
		/// <summary>
		/// Fields start out null and get their text from the static constructor. Because they are
		/// static fields and not const, readers load them at run time: callers compiled against
		/// this class do not embed the text, and a later assignment from anywhere becomes visible
		/// to reads that follow it.
		/// </summary>
		public static string folderManager;

		public static string driveManager;

		public static string fileManager;

		public static string overlayManager;

		public static string wallpaper;

		public static string about;

		public static string colFolderStyle;

		public static string colStyleName;

		public static string colFolderName;

		public static string colSettingTime;

		/// <summary>
		/// Holds "Statue " with a trailing space, as assigned in the constructor.
		/// </summary>
		public static string colStatue;

		/// <summary>
		/// Holds "Style " with a trailing space, unlike colFolderStyle.
		/// </summary>
		public static string colFileStyle;

		public static string colFileName;

		public static string colOverlayIcon;

		public static string colOverlayPath;

		public static string colColor;

		public static string colMarkName;

		public static string helpFileNotExit;

		public static string deleteRecord;

		public static string selectDrive;

		public static string selectFolder;

		public static string selectFile;

		public static string fileTypeError;

		public static string fileNotExit;

		public static string fileTrialFormatRange;

		public static string fileRegNotPermission;

		public static string fileNotTrialPermission;

		public static string fileErrorFormat;

		public static string settingFolder;

		public static string settingFile;

		public static string settingFileMark;

		public static string restoreDefault;

		public static string choseStyle;

		public static string choseTheme;

		public static string tipFeedback;

		public static string tipChoseTheme;

		public static string tipMainMenu;

		public static string tipMin;

		public static string tipMax;

		public static string tipClosed;

		public static string menuSetting;

		public static string menuWebsite;

		public static string menuRepair;

		public static string menuCheckUpdate;

		public static string menuHelper;

		public static string menuAbout;

		public static string menuExit;

		public static string menuMain;

		public static string menuMoreSetting;

		public static string menuFeedback;

		public static string settingFolderFailed;

		public static string settingFileFailed;

		public static string settingDriveFailed;

		public static string settingIconOverlayFailed;

		public static string settingAutoRun;

		/// <summary>
		/// Holds "Yes", not a word like OK; see the constructor.
		/// </summary>
		public static string ok;

		/// <summary>
		/// Holds "No".
		/// </summary>
		public static string cancel;

		public static string yes;

		public static string no;

		public static string color;

		public static string icon;

		public static string moreInfoByOrCode;

		public static string sysTitle;

		public static string sysFolderRightMenu;

		public static string sysFileRightMenu;

		public static string sysDriveRightMenu;

		public static string sysIconOverlay;

		public static string sysOverlayHandlernInfo;

		public static string sysfileRename;

		public static string sysfileRenameTip;

		public static string sysExplorerReset;

		public static string sysVipEffect;

		public static string sysVipEffectTip;

		public static string sysService;

		public static string sysServiceTip;

		public static string sysDefault;

		public static string sysDefaultTip;

		public static string sysBtnDefault;

		public static string sysBtnOk;

		public static string sysBtnCancle;

		public static string sysBtnYes;

		public static string sysBtnNo;

		public static string sysBtnApply;

		public static string sysFolderIconPath;

		public static string sysCurrentFolder;

		public static string sysCacheFolder;

		public static string sysOwnerFolder;

		public static string sysCacheFolderInfo;

		public static string sysClosed;

		public static string sysAutoRun;

		public static string fileDefaultIcon;

		public static string sysCheckUpdate;

		public static string sysVirtualDrive;

		public static string sysLanguage;

		public static string sysFontSize;

		public static string sysApplyAnimation;

		public static string sysSimpleRightMenu;

		public static string sysSimpleRightMenuTip;

		public static string sysLeftNavigation;

		public static string sysMyComputer;

		/// <summary>
		/// Capitalized field; distinct from any lowercase field of the same spelling.
		/// </summary>
		public static string Small;

		public static string Normal;

		public static string Large;

		public static string sysResatExplorer;

		public static string fileStatueNoExist;

		public static string fileStatueSysNormal;

		public static string fileStatueNormal;

		public static string fileStatueUpdate;

		public static string choseFileFolder;

		public static string chosePath;

		public static string chosePathEmpty;

		public static string chosePathError;

		public static string noPermissionToUser;

		public static string permissionNoMark;

		public static string noPermissionMark;

		public static string messResetDefault;

		public static string sysSetting;

		public static string sysOther;

		public static string sysRightMenu;

		public static string sysFastSetting;

		public static string sysColorSetting;

		public static string sysOneSetting;

		public static string sysOneClean;

		public static string styleTitleChose;

		public static string styleMore;

		public static string styleChose;

		public static string styleUpdate;

		public static string styleEdit;

		public static string styleAdd;

		public static string styleCancelEdit;

		public static string styleColor;

		public static string styleIcon;

		public static string styleGroup;

		public static string styleName;

		public static string styleIconPath;

		public static string styleBrowse;

		public static string folderGroupDefault;

		public static string folderGroupLove;

		public static string folderGroupOther;

		public static string folderNoExit;

		public static string sysExit;

		public static string sysHide;

		public static string choseMarkStyle;

		public static string updateInfo;

		public static string repairTitle;

		public static string repairTip;

		public static string fileFormat;

		public static string repairRemark;

		public static string iconThumbnail;

		public static string installed;

		public static string btnDelete;

		/// <summary>
		/// Multi-line text containing braces; pass it as an argument to string.Format, never as the
		/// format string.
		/// </summary>
		public static string win10Menu;

		public static string messDeleteEmpty;

		public static string messUpdateEmpty;

		public static string cannotOpenNoExitPath;

		public static string messDefaultTitle;

		public static string messErrorTitle;

		public static string messWarningTitle;

		public static string messPleaseSelect;

		public static string messSettingFail;

		/// <summary>
		/// Multi-line text with a blank line in the middle.
		/// </summary>
		public static string messRightMenuAsk;

		public static string messDriveNotAllowOperation;

		public static string messCopySucessful;

		public static string messSelectColor;

		public static string messSelectIcon;

		public static string messSelectGroup;

		public static string messNameCannotEmpty;

		public static string messEffectsCannotEdit;

		public static string messCheckNewVersion;

		public static string messLatestVersion;

		public static string messCheckVersionFail;

		public static string messAskOpenVersionUrl;

		public static string messOpenVersionUrl;

		public static string messUpdateContent;

		public static string messRegSucessfulDetail;

		public static string messRegFormatError;

		public static string messUserNameCannotEmpty;

		public static string messKeyCannotEmpty;

		public static string messCannotRunNoNetwork;

		public static string messContactAdmin;

		public static string HistoryVersion;

		public static string Version101;

		public static string Version102;

		public static string Version103;

		public static string Version105;

		public static string Version106;

		public static string Version107;

		public static string menuInstalAsk;

		/// <summary>
		/// The verbatim form of the identifier add.
		/// </summary>
		public static string @add;

		public static string copyAdd;

		public static string update;

		public static string delete;

		public static string addChild;

		public static string menuIndex;

		public static string menuName;

		public static string menuIcon;

		public static string iconType;

		public static string iconColor;

		public static string iconPath;

		public static string deleteConfirm;

		public static string menuEnable;

		public static string selectIconType;

		public static string selectColor;

		public static string selectIcon;

		public static string menuNameEmpty;

		public static string duplicateName;

		public static string userSetting;

		public static string changePassword;

		public static string logout;

		public static string colNum;

		public static string colComputer;

		public static string colSystem;

		public static string colTime;

		public static string colDelete;

		public static string selectVideoPath;

		public static string videonotExitPath;

		public static string videoPath;

		public static string preview;

		public static string mute;

        /// <summary>
        /// Holds "Save"; used like the other action labels, with no special handling.
        /// </summary>
        public static string save;

		public static string setting;

		public static string stop;

		public static string selectScreen;

		public static string softReg;

		public static string regMachineCode;

		public static string regCopyToClipboard;

		public static string regUser;

		public static string regKey;

		public static string regUserType;

		public static string regUserPower;

		public static string regExpiryDate;

		public static string regSucessful;

		public static string regOK;

		public static string regReset;

		public static string hadReg;

		public static string noReg;

		public static string payNow;

		public static string regSendAdmin;

		public static string getRegCodeByOrCode;

		public static string webChartInfo;

		public static string versionProduct;

		public static string versionTrial;

		public static string versionBuy;

		public static string versionCustomMade;

		public static string noPermission;

		public static string regSucessfulInfo1;

		public static string regSucessfulInfo2;

		public static string regSucessfulInfo3;

		public static string zhifubao;

		public static string weixin;

		public static string buyType;

		public static string buyOverall;

		public static string buyCombination;

		public static string payMoney;

		public static string payMoney1;

		public static string payMoney2;

		public static string payMoney3;

		public static string payPlatform;

		public static string selectPayPlatform;

		public static string currentVersion;

		public static string priceUnit;

		public static string customText;

		public static string groupBuyingText;

		public static string svipText;

		public static string blackUserInfo;

		public static string login;

		public static string loginName;

		public static string loginNameTip;

		public static string newVerifyCode;

		public static string forgetType;

		public static string logining;

		public static string autoLogin;

		public static string rememberPassword;

		public static string retrievePassword;

		public static string registerUser;

		public static string verifyCode;

		public static string verifyCodeError;

		public static string repeat;

		public static string loginEqu;

		public static string myComputer;

		public static string personalInfo;

		public static string userName;

		public static string reg;

		public static string regTime;

		public static string displayName;

		public static string updateImage;

		public static string selectImage;

		public static string infoUpdate;

		public static string email;

		public static string emailOrPhone;

		public static string telPhone;

		public static string sex;

		public static string male;

		public static string female;

		public static string sucessful;

		public static string fail;

		public static string retrieveSucessful;

		public static string regDoneSucessful;

		public static string password;

		public static string updatePassword;

		public static string oldPassword;

		public static string newPassword;

		public static string confirmPassword;

		public static string imagePath;

		public static string formatError;

		public static string cannotEmpty;

		public static string getNewEmailMessage;

		public static string getNewTelphoneMessage;

		public static string passwordsDonotMatch;

		public static string passwordLessThan6Digits;

		public static string passwordLengthNotMatch;

		public static string usernameLengthNotMatch;

		public static string passwordNeedRelogin;

		public static string askRemoveMachine;

		public static string getVerifyCode;

		public static string nextText;

		public static string lastText;

		public static string done;

		public static string timeRetry;

		public static string compareError;

		public static string lengthError;

		public static string moreThanMaxCount;

		public static string markManager;

		public static string navigationMenu;

		public static string builtInIcons;

		public static string advancedFunction;

		public static string noLoginNeedLogin;

		public static string noLogin;

		public static string shortcutKeyCccupied;

		public static string customColors;

		public static string commonColors;

		public static string pleaseSelectDeleteItem;

		public static string menuType;

		public static string noPreView;

		public static string clickOrDragAdd;

		/// <summary>
		/// Lowercase normal, separate from Normal.
		/// </summary>
		public static string normal;

		public static string stretch;

		public static string cut;

		public static string forExampleTxt;

		public static string fileFormatErrorReason;

		public static string rename;

		public static string iconNewName;

		public static string selectDisplay;

		public static string autoUpdate;

		public static string iconSetting;

		public static string iconMarkSetting;

		public static string markName;

		public static string iconName;

		public static string historicalVersion;

		public static string maxSettingCount;

		/// <summary>
		/// The last field. Writes to any field after start-up are plain stores with no locking, so
		/// code that changes texts while other threads read them gets no ordering guarantee beyond
		/// that of ordinary field access.
		/// </summary>
		public static string askDeleteItem;
	}
}

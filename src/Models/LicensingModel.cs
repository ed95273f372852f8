/*
 * A singleton that decides at launch whether the app runs licensed or free, and that sends usage
 * and hardware analytics. Start loads the encrypted saved license and checks it offline against
 * this machine's hardware id and app version. It then either starts a background online check or
 * clears the data and shows the modal activation window. Login and CheckOnline pass results to
 * OnAuthorised, which saves the data, raises LicenseVersionChanged and closes that window;
 * SetFreeLaunchEmail saves and closes it directly. Analytics payloads are gathered from WMI, the
 * registry and the screens, signed with an MD5 of their values plus a key, and posted as form
 * data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Common.Infrastructure.Constants;
using Common.Infrastructure.ImageLogics;
using Common.Infrastructure.Tools;
using Common.Licensing.Consts;
using Common.Licensing.DataModels;
using Common.Licensing.Helpers;
using Common.Licensing.Views;
using Common.Localization;
using Common.MessageDialog;
using Common.Plugin.Helpers;
using Common.Tracking.Interfaces;
using Common.Tracking.Trackers;
using Microsoft.Win32;

namespace Common.Licensing.Models
{
    public class LicensingModel
    {
        private const string StatisticEvents = @"https://stats-api.vendor.example/app/events";
        private const string StatisticOnHardware = @"https://stats-api.vendor.example/app/hardware";

        private readonly string _md5HashKey = @"<analytics-md5-key>"; //md5 key for analytics requests
        /// <summary>
        /// Sent as Bundle_id in startup analytics.
        /// </summary>
        private readonly int _bundleId = 115;
        /// <summary>
        /// The one live license record; loaded, logged-in or reset data is copied into this same
        /// object rather than replacing it.
        /// </summary>
        private readonly UserData _userData = new UserData();
        /// <summary>
        /// Loaded in the constructor; here only HardwareSent is used, so hardware analytics are not
        /// sent again after a successful send.
        /// </summary>
        private readonly LoaderSettings _settings = new LoaderSettings();
        private string _clientId;
        private static readonly object syncRoot = new object();
        private static LicensingModel _instance;
        private ActivationView _loginView;
        private readonly IActionTracker _actionTracker;
        private bool _isFreeVersion;
        /// <summary>
        /// Set true only by OnAuthorised on success and cleared by ResetUserData; Start reads it
        /// after the activation window closes to choose free or licensed.
        /// </summary>
        private bool _isUserDataCheckedOnline;
        private string _pluginName;

        public int TrialDays { get; private set; }

        private LicensingModel()
        {
            _actionTracker = new ActionTracker();
            _settings.Load();
            _clientId = GetClientId();
        }

        public static LicensingModel Instance
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test keeps two threads that both passed the first test from each building
            // one.
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new LicensingModel();
                        }
                    }
                }

                return _instance;
            }
        }

        public string Email { get; set; }

        /// <summary>
        /// Raised after each license decision; when it comes from OnlineCheck started by Task.Run,
        /// handlers run on a background thread.
        /// </summary>
        public Action LicenseVersionChanged;

        public bool Start(string pluginName)
        {
            _pluginName = pluginName;

            var isUserDataLoaded = LoadUserData();
            var isUserDataValid = _userData.IsValid();

            // With no valid license the extended hardware id form is used, so CheckOffline below
            // calls GetHardwareId(true).
            if (!isUserDataValid)
            {
                _userData.IsExtended = true;
            }

            var isOffLineChecked = CheckOffline(out var offLineCheckError);

            // Only the "error" result from HardwareTool sets this; a plain mismatch returns false
            // with no error and goes down the login path instead.
            if (!string.IsNullOrEmpty(offLineCheckError))
            {
                return false;
            }

            Email = _userData.Email;
            // A missing file, a missing hash or hardware id, or a hardware or app-version mismatch
            // wipes the saved data (keeping the email) and shows the activation window.
            if (!isUserDataLoaded || !isUserDataValid || !isOffLineChecked)
            {
                ResetUserData();

                if (!ShowLogin())
                {
                    return false;
                }

                // After the window closes the app is free unless OnAuthorised ran meanwhile and
                // left a hash; e.g. closing it through SetFreeLaunchEmail leaves
                // _isUserDataCheckedOnline false, so the launch is free.
                _isFreeVersion = !_isUserDataCheckedOnline || string.IsNullOrEmpty(_userData.Hash);
            }
            else
            {
                // A license that passes offline is confirmed online in the background without
                // blocking launch; with no connection the saved data is taken as is, and
                // _isFreeVersion stays false.
                if (WebTool.IsOnline())
                {
                    Task.Run(async () => { await OnlineCheck(); });
                }
            }

            RaiseVersionChanged();

            if (!_isFreeVersion)
            {
                return true;
            }
            
            // Free mode continues only when a valid email is stored, as SetFreeLaunchEmail does.
            return ValidationHelper.IsValidEmail(_userData.Email);
        }

        public async Task OnlineCheck()
        {
            var isUserDataCheckedOnline = await CheckOnline();
            RaiseVersionChanged();

            // Hardware analytics go out only after a successful online check and until one send
            // succeeds; the flag is saved whether or not that send worked.
            if (isUserDataCheckedOnline && !_settings.HardwareSent)
            {
                var isSent = await SendAnalytics(AnalyticsEventsEnum.Hardware);
                _settings.HardwareSent = isSent;
                _settings.Save();
            }
        }

        public bool IsFreeVersion()
        {
            return _isFreeVersion;
        }

        public void ShowSupport()
        {
            OpenUri(OnlineUri.Support);
        }

        public void ShowHelp()
        {
            OpenUri(OnlineUri.Help);
        }

        public async void BuyFromActivation()
        {
            var token = EncodingTool.GetToken();
            string buyUri = string.Format(OnlineUri.Buy, token, HardwareTool.GetHardwareId(false));
            
            await WebTool.PostRequest(buyUri);
            OpenUri(OnlineUri.PricingPlans);
        }

        public void ShowPricingPlans()
        {
            OpenUri(OnlineUri.PricingPlans);
            _actionTracker.PurchaseOpen(_pluginName);
        }

        public void ShowActivation()
        {
            AppTools.Restart();
        }

        /// <summary>
        /// Returns an empty string on success, otherwise a message to show: a translated text for
        /// bad input, or the server's error from Item1.
        /// </summary>
        public async Task<string> Login(string code, string email)
        {
            if (!ValidationHelper.IsValidActivationCode(code) || !ValidationHelper.IsValidEmail(email))
            {
                return "This field can't be empty".Translate();
            }

            // The extended hardware id goes into the query and into HardwareId below, matching
            // IsExtended = true on the new record.
            var requestUri = string.Format(OnlineUri.Login, HardwareTool.GetHardwareId(true));

            var token = EncodingTool.GetToken();
            var appName = ApplicationState.Instance.CurrentVersion.ToString().ToLower();

            // The license, email and app name travel as Base64 of a JSON object, next to the
            // token.
            var data = new
            {
                name = EncodingTool.Utf8ToBase64(WebTool.GetJsonFromObject(new {license = code, email, app = appName})),
                token
            };

            var responseData = await WebTool.LoginJsonRequestAsync(requestUri, data);
            if (!string.IsNullOrEmpty(responseData.Item1))
            {
                return responseData.Item1;
            }

            // Item2 is the server's hash. OnAuthorised then receives _userData itself, so its hash
            // comparison always sees equal values, and only an empty hash (failing IsValid) can
            // reject it.
            var userData = new UserData
            {
                AppName = appName,
                Code = code,
                Email = email,
                IsExtended = true,
                HardwareId = HardwareTool.GetHardwareId(true),
                Hash = responseData.Item2
            };

            userData.CopyTo(_userData);
            OnAuthorised(_userData);

            return string.Empty;
        }

        /// <summary>
        /// Posts the email with the extended hardware id, stores the email in both the record and
        /// Email, saves and closes the activation window. OnAuthorised is never called on this
        /// path, so Start treats the launch as free.
        /// </summary>
        public async Task<bool> SetFreeLaunchEmail(string email)
        {
            if (!ValidationHelper.IsValidEmail(email))
            {
                return false;
            }

            // Analytics code
            var postData = WebTool.GetJsonFromObject(new {email, hardwareId = HardwareTool.GetHardwareId(true)});
            await WebTool.PostRequest(OnlineUri.TrialEmail, postData);

            _userData.Email = Email = email;

            SaveUserData();
            _loginView.Close();

            return true;
        }

        private void RaiseVersionChanged()
        {
            LicenseVersionChanged?.Invoke();
        }

        /// <summary>
        /// Returns true only when the stored hardware id and app name both equal this machine's id
        /// and the running version; HardwareTool's "error" string is handed back through error.
        /// </summary>
        private bool CheckOffline(out string error)
        {
            error = string.Empty;

            var userDataHardwareId = HardwareTool.GetHardwareId(_userData.IsExtended);

            if (userDataHardwareId == "error")
            {
                error = userDataHardwareId;
                return false;
            }

            return _userData.HardwareId == HardwareTool.GetHardwareId(_userData.IsExtended) &&
                   _userData.AppName == ApplicationState.Instance.CurrentVersion.ToString().ToLower();
        }

        /// <summary>
        /// Any non-empty response counts as success and is not parsed; OnAuthorised then reruns
        /// with the current record, which saves it and closes any open activation window.
        /// </summary>
        private async Task<bool> CheckOnline()
        {
            string token = EncodingTool.GetToken();
            string requestUri = string.Format(OnlineUri.LicenseCheck, token, HardwareTool.GetHardwareId(false));
            string requestData = $"hash={_userData.Hash}";

            string responseData = await WebTool.RequestUserDataPostAsync(requestUri, requestData);
            if (!string.IsNullOrEmpty(responseData))
            {
                OnAuthorised(_userData);
                return true;
            }

            return false;
        }

        private bool LoadUserData()
        {
            return SettingsHelper.LoadUserData(_userData, data => EncodingTool.Decrypt(data));
        }

        private bool SaveUserData()
        {
            return SettingsHelper.SaveUserData(_userData, data => EncodingTool.Encrypt(data));
        }

        /// <summary>
        /// Clears the online flag and every field but the email, then writes that state to disk so
        /// the next launch also starts unlicensed.
        /// </summary>
        private void ResetUserData()
        {
            _isUserDataCheckedOnline = false;

            _userData.Reset();
            SaveUserData();
        }

        /// <summary>
        /// Rejects an incoming record that lacks a hash or hardware id, or one whose hash differs
        /// from a stored hash; the data is then cleared and the app drops to free. Since &amp;&amp;
        /// binds tighter than ||, the hash test adds to the IsValid test rather than replacing it.
        /// </summary>
        private void OnAuthorised(UserData userData)
        {
            if (!userData.IsValid() || !String.IsNullOrEmpty(_userData.Hash) &&
                _userData.Hash != userData.Hash)
            {
                ResetUserData();
                _isFreeVersion = true;
                RaiseVersionChanged();
                return;
            }

            userData.CopyTo(_userData);

            SaveUserData();
            RaiseVersionChanged();

            _isUserDataCheckedOnline = true;
            
            // Goes through the window's dispatcher because this can run on a background thread
            // from CheckOnline.
            CloseLogin();
        }

        /// <summary>
        /// Returns true at once when online. Otherwise the dialog repeats while it returns No, with
        /// the connection rechecked after each answer; any other answer ends the loop with one last
        /// check.
        /// </summary>
        private bool ShowCheckConnectionMessage()
        {
            if (WebTool.IsOnline())
            {
                return true;
            }

            MessageBoxResult result;
            do
            {
                result = MessageDialogBox.Show("Go online to activate your Seldaza 3.".Translate(), "Internet connection is missing".Translate(), MessageBoxButton.YesNo, null, "Cancel".Translate(), "Retry".Translate());
                if (WebTool.IsOnline())
                {
                    return true;
                }
            } while (result == MessageBoxResult.No);

            return WebTool.IsOnline();
        }

        private void CloseLogin()
        {
            _loginView?.Dispatcher.Invoke(() => { _loginView?.Close(); });
        }

        private bool ShowLogin()
        {
            if (!ShowCheckConnectionMessage())
            {
                return false;
            }

            // The main window is hidden while the modal activation window runs; ShowDialog blocks
            // until OnAuthorised, SetFreeLaunchEmail or the user closes it.
            System.Windows.Application.Current.MainWindow.Hide();
            Task.Run(() => { _actionTracker.WebViewLaunchSucces(_pluginName); });
            _loginView = new ActivationView();
            _loginView.ShowDialog();

            return true;
        }

        private void OpenUri(string uri)
        {
            Process.Start(uri);
        }

        /// <summary>
        /// Returns true only when the server's result field parses to 0, which is
        /// SuccessfullyValidated.
        /// </summary>
        public async Task<bool> SendAnalytics(AnalyticsEventsEnum analyticsEvent)
        {
            // These defaults cover any other enum value: empty data gives an empty request body.
            var apiUri = StatisticEvents;
            var data = new Dictionary<string, string>();
            switch (analyticsEvent)
            {
                case AnalyticsEventsEnum.Startup:
                    apiUri = StatisticEvents;
                    data = GetAnalyticsDataStartup();
                    break;
                case AnalyticsEventsEnum.Hardware:
                    apiUri = StatisticOnHardware;
                    data = GetAnalyticsDataHardware();
                    break;
            }

            var requestData = BuildRequestData(data);

            return await GetServerResult(apiUri, requestData) == SerialValidationResultEnum.SuccessfullyValidated;
        }

        /// <summary>
        /// Example: {UID: a, CID: b} gives "UID=a&amp;CID=b&amp;md5=" followed by the MD5 of "ab"
        /// plus the key. The hash covers the raw values in enumeration order, while the body
        /// carries the URL-encoded ones.
        /// </summary>
        private string BuildRequestData(Dictionary<string, string> data)
        {
            var result = string.Empty;
            if (data.Count == 0)
            {
                return result;
            }

            var md5List = new List<string>();
            var dataList = new List<string>();
            foreach (var kv in data)
            {
                md5List.Add(kv.Value);
                dataList.Add($"{kv.Key}={WebUtility.UrlEncode(kv.Value)}");
            }

            md5List.Add(_md5HashKey);
            var md5 = GetMd5Hash(Aggregate(md5List));

            dataList.Add($"md5={md5}");
            result = Aggregate(dataList, "&");

            return result;
        }

        private Dictionary<string, string> GetAnalyticsDataStartup()
        {
            var uid = HardwareTool.GetHardwareId(_userData.IsExtended);
            // Fourteen digits, year down to second, in UTC.
            var date = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
            var cid = GetClientId();
            const string screen = "Load Image Screen";
            const string category = "At Launch";
            var action = IsFreeVersion() ? "Trial Version Started" : "Full Version Started";
            var version = ApplicationState.Instance.CurrentVersion.ToString();
            return new Dictionary<string, string>
            {
                {"UID", uid},
                {"Date", date},
                {"CID", cid},
                {"Screen", screen},
                {"Category", category},
                {"Action", action},
                {"Label", string.Empty},
                {"Version", version},
                {"Bundle_id", $"{_bundleId}"},
            };
        }

        /// <summary>
        /// Returns empty when id.dat is missing or can't be read; the text is used as is, without
        /// trimming.
        /// </summary>
        private string GetClientId()
        {
            string result = string.Empty;
            string fileName = Path.Combine(PathConstants.AppData, "id.dat");
            if (!File.Exists(fileName))
            {
                return result;
            }

            try
            {
                result = File.ReadAllText(fileName);
            }
            catch (Exception)
            {
                //ignored, incorrect file must not prevent picture users from sending analytics data
            }

            return result;
        }

        private Dictionary<string, string> GetAnalyticsDataHardware()
        {
            var uid = HardwareTool.GetHardwareId(_userData.IsExtended);
            var cid = GetClientId();
            var osVersion = GetWindowsVersion();
            var manufacturer = GetDevicePropertyList("Win32_ComputerSystem", "Manufacturer").FirstOrDefault();
            var model = GetDevicePropertyList("Win32_ComputerSystem", "Model").FirstOrDefault();
            var deviceModel = $"{manufacturer} {model}";
            var processors = GetDevicePropertyList("Win32_Processor", "Name");
            var cpu = Aggregate(processors, ";");
            // Sums the bytes of all memory modules; e.g. two modules of 8589934592 give
            // 17179869184, which BytesToGbytes turns into 16.0.
            var capacity = GetDevicePropertyList("Win32_PhysicalMemory", "Capacity").Sum(c => long.Parse(c)).ToString();
            var ram = BytesToGbytes(capacity) + "Gb";
            var videoControllersNames = GetDevicePropertyList("Win32_VideoController", "Name");
            var videoControllersRam = GetDevicePropertyList("Win32_VideoController", "AdapterRAM");
            var gpus = new List<string>();
            // Names and RAM sizes are paired by position only when both lists have equal length; a
            // controller with no AdapterRAM stops that lookup early, and then names are sent
            // alone.
            if (videoControllersNames.Count == videoControllersRam.Count)
            {
                for (var index = 0; index < videoControllersNames.Count; index++)
                {
                    var ramSize = BytesToGbytes(videoControllersRam[index]);
                    gpus.Add($"{videoControllersNames[index]} ({ramSize}Gb)");
                }
            }
            else
            {
                gpus = videoControllersNames;
            }

            var gpu = Aggregate(gpus, ";");

            var current = GetCurrentResolution();
            var allResolutions = GetAllResolutions();

            var screenResolutions = Aggregate(allResolutions, ";");

            return new Dictionary<string, string>
            {
                {"UID", uid},
                {"CID", cid},
                {"OsVersion", osVersion},
                {"DeviceModel", deviceModel},
                {"Processors", cpu},
                {"RAM", ram},
                {"Videos", gpu},
                {"CurrentResolution", current},
                {"AllResolutions", screenResolutions}
            };
        }

        /// <summary>
        /// Queries every instance of the WMI class and collects one trimmed string per instance;
        /// any exception ends the collection and returns what was gathered so far, so a null
        /// property cuts the list short.
        /// </summary>
        private List<string> GetDevicePropertyList(string win32ClassName, string propertyName)
        {
            var objList = new List<string>();

            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("SELECT * FROM " + win32ClassName);
            try
            {
                using (searcher)
                using (var mObjects = searcher.Get())
                {
                    foreach (ManagementObject mObject in mObjects)
                    {
                        using (mObject)
                        {
                            objList.Add(mObject[propertyName].ToString().Trim());
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
                //Prevent from crash during sending analytics
            }

            return objList;
        }

        /// <summary>
        /// A WebException or ProtocolViolationException maps to ConnectionToServerFailed; otherwise
        /// the body goes to GetResponseResult, where an empty body gives ResultUndefined.
        /// </summary>
        private async Task<SerialValidationResultEnum> GetServerResult(string url, string requestData, bool isTrialResponse = false)
        {
            var result = SerialValidationResultEnum.ResultUndefined;

            WebRequest request = await GetHttpWebRequest(url, requestData);
            var responseData = string.Empty;
            try
            {
                using (var response = await request.GetResponseAsync())
                {
                    var stream = response?.GetResponseStream();
                    if (stream != null)
                    {
                        responseData = new StreamReader(stream).ReadToEnd();
                    }
                }
            }
            catch (WebException)
            {
                result = SerialValidationResultEnum.ConnectionToServerFailed;
            }
            catch (ProtocolViolationException)
            {
                result = SerialValidationResultEnum.ConnectionToServerFailed;
            }

            result = result == SerialValidationResultEnum.ResultUndefined
                ? GetResponseResult(responseData, isTrialResponse)
                : result;

            return result;
        }

        private SerialValidationResultEnum GetResponseResult(string responseData, bool isTrialResponse = false)
        {
            if (String.IsNullOrEmpty(responseData))
            {
                return SerialValidationResultEnum.ResultUndefined;
            }

            // Parses JSON by hand: {"status":"success","result":0} is trimmed and split into
            // [status", "success", "result", 0]. The status key keeps only its closing quote, so
            // it is found only when it is the first key.
            var responseList = responseData.Trim(new[] {'"', '{', '}'}).Split(new[] {',', ':'});
            var index = Array.IndexOf(responseList, "status\"");
            if (index < 0)
            {
                return SerialValidationResultEnum.ConnectionToDBFailed;
            }

            if (responseList[index + 1] != "\"success\"")
            {
                return SerialValidationResultEnum.ConnectionToDBFailed;
            }

            int resultIndex = Array.IndexOf(responseList, "\"result\"");
            if (resultIndex < 0)
            {
                return SerialValidationResultEnum.ResultUndefined;
            }

            // The value must be a bare integer; the cast maps 0 to SuccessfullyValidated, 9 to
            // ConnectionToServerFailed and so on, while numbers outside the enum pass through
            // unchanged.
            int result = Convert.ToInt32(responseList[resultIndex + 1]);
            
            if (!isTrialResponse)
            {
                return (SerialValidationResultEnum)result;
            }

            TrialDays = result;
            return SerialValidationResultEnum.SuccessfullyValidated;
        }

        /// <summary>
        /// Writes the UTF-8 body before returning, so GetServerResult only has to fetch the
        /// response. ContentLength counts bytes rather than characters, so non-ASCII values still
        /// match. A WebException while writing is ignored here.
        /// </summary>
        private async Task<WebRequest> GetHttpWebRequest(string url, string data)
        {
            byte[] dataBytes = Encoding.UTF8.GetBytes(data);
            WebRequest request = WebRequest.Create(url);
            request.Method = @"POST";
            request.ContentType = @"application/x-www-form-urlencoded";
            request.ContentLength = dataBytes.Length;

            try
            {
                using (Stream stream = await request.GetRequestStreamAsync())
                {
                    stream.Write(dataBytes, 0, dataBytes.Length);
                    stream.Close();
                }
            }
            catch (WebException)
            {
                //ignored
            }

            return request;
        }

        private string GetCurrentResolution()
        {
            var current = Screen.PrimaryScreen.Bounds.Size;
            return GetResolution(current);
        }

        /// <summary>
        /// One WIDTHxHEIGHT entry per monitor in Screen.AllScreens order, e.g. 1920x1080;1280x1024
        /// after Aggregate.
        /// </summary>
        private List<string> GetAllResolutions()
        {
            var result = new List<string>();
            foreach (var screen in Screen.AllScreens)
            {
                var resolution = GetResolution(screen.Bounds.Size);
                result.Add(resolution);
            }

            return result;
        }

        private string GetResolution(System.Drawing.Size resolution)
        {
            return $"{resolution.Width}x{resolution.Height}";
        }

        private static string GetMd5Hash(string input)
        {
            // The hex text comes from EncodingTool.ByteArrayToString; empty input gives an empty
            // string instead of a hash.
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            var dataBytes = Encoding.UTF8.GetBytes(input);
            using (MD5 md5 = MD5.Create())
            {
                return EncodingTool.ByteArrayToString(md5.ComputeHash(dataBytes));
            }
        }

        private string GetWindowsVersion()
        {
            string result = string.Empty;
            // A missing key makes GetValue return null, and ToString then throws; that is caught,
            // so the result stays empty.
            try
            {
                result = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "")
                    .ToString();
            }
            catch
            {
                //ignored
            }

            return result;
        }

        /// <summary>
        /// Divides by 1024 three times and keeps one decimal, e.g. 4294967296 gives 4.0; text that
        /// is non-numeric or negative fails ulong.TryParse and gives an empty string.
        /// </summary>
        private string BytesToGbytes(string bytes)
        {
            string result = string.Empty;
            if (ulong.TryParse(bytes, out var intBytes))
            {
                result = (intBytes / 1024d / 1024d / 1024d).ToString("F1");
            }

            return result;
        }

        /// <summary>
        /// Appends a separator after every item, then removes the last one; e.g. [a, b] with ";"
        /// builds "a;b;" and trims it to "a;b". For an empty list the length test skips the
        /// removal.
        /// </summary>
        private string Aggregate(IEnumerable<string> stringList, string separator = "")
        {
            var result = new StringBuilder();

            foreach (var str in stringList)
            {
                result.Append(str + separator);
            }

            if (result.Length >= separator.Length)
            {
                result.Remove(result.Length - separator.Length, separator.Length);
            }

            return result.ToString();
        }
    }
}

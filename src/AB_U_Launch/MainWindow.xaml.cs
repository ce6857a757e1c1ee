/*
 * Launches, installs and updates a game, and offers a launcher update, by comparing local version
 * data with a version file fetched from the server. The constructor starts the server download,
 * reads the local versions, starts a 3-second status timer and deletes leftovers from earlier
 * installs. When versionServer.xml arrives, ServerVersionXML parses it and UIStart may hand off to
 * the updater. Each timer tick checks whether the started game process is still alive and rewires
 * the single Button to Start, Stop, Download, Update or Cancel according to the shared
 * isDownloading and isInstalling flags. An install runs through the game download, then
 * DeleteOldGame on a worker thread, then UnpackGame's three joined stage threads, and ends in
 * DeleteDownloadFiles, which rereads the versions and restores Start Game through the Dispatcher.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using System.IO.Compression;
using System.Diagnostics;

namespace AB_U_Launch
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// LocateVersionXML takes the launcher version from the version_L element of this file.
        /// </summary>
        String xmlFile = "Assets/version.xml";
        /// <summary>
        /// Repository archive of the game; it is deleted at startup, on cancel and after a finished
        /// install.
        /// </summary>
        private string zipPath = @".\Game1.zip";
        /// <summary>
        /// Inner archive expected inside the first extraction: the outer archive unpacks into
        /// tempDirectoryUnzip with a top folder AB_U_G-main that holds TestNetWork_2.zip, which
        /// UnzipGameArchive opens.
        /// </summary>
        string zipPath2 = @".\\tempDirectoryUnzip\\AB_U_G-main\\TestNetWork_2.zip";
        private readonly string appTemlPath = "tempDirectoryUnzip";
        /// <summary>
        /// Second extraction folder; MoveGameFiles expects the inner archive to produce a
        /// TestNetWork_2 folder here.
        /// </summary>
        private readonly string appTemlPath2 = "tempDirectoryUnzip2";
        /// <summary>
        /// Suffix _L marks launcher versions and _G game versions; the Server fields stay null
        /// until versionServer.xml has been downloaded and parsed.
        /// </summary>
        private string _xmlVersionFile_L;
        private string _xmlVersionFileServer_L;
        /// <summary>
        /// Falls back to "0.0.0" when Game\Version.txt is missing, which the timer reads as no
        /// installed game rather than an outdated one.
        /// </summary>
        private string _xmlVersionFile_G;
        private string _xmlVersionFileServer_G;
        /// <summary>
        /// Expected archive size in bytes from the Bytesq element, used as the download progress
        /// total.
        /// </summary>
        private Int32 _xmlBytesFileGameFromServer;
        /// <summary>
        /// Progress units: 819,200 received bytes become 100 on the bar.
        /// </summary>
        private Int32 bytesDivisor = 1024 * 8;
        /// <summary>
        /// Id of the game process started by ButtonStartGame; null until a game is started, and the
        /// timer matches running process ids against it.
        /// </summary>
        public int? idProcessApp = null;
        private bool appStarting = false;
        /// <summary>
        /// Lets UnzipDownload extract only once per install; DeleteOldGame sets it back to true
        /// before each one.
        /// </summary>
        bool isStartUnzipUpdateFileApp = true;
        /// <summary>
        /// Set by the Stop button; the next timer tick kills the game and clears it.
        /// </summary>
        bool Stopapp = false;
        /// <summary>
        /// isDownloading and isInstalling tell the timer not to replace the Cancel or blank button
        /// states while a download or an install is under way.
        /// </summary>
        bool isDownloading = false;
        bool isInstalling = false;
        DispatcherTimer dispTimer;
        public Thread threadUnzipDownload;
        public Thread threadDeleteOldGame;
        public Thread threadUnzipGameArchive;
        public Thread threadMoveGameFiles;
        public Thread threadDeleteDownloadFiles;
        public ZipArchive zipfileServer;
        /// <summary>
        /// Shared by every game download; ServerGameDownload detaches and reattaches its handlers
        /// on each use.
        /// </summary>
        WebClient clientDownloadApp = new WebClient();
        bool updateL = true;
        /// <summary>
        /// ServerXMLDownload returns at its first await, so construction continues while the
        /// request is in flight.
        /// </summary>
        public MainWindow()
        {
            //Download the server version file
            ServerXMLDownload();
            InitializeComponent();
            //Read local version file
            LocateVersionXML();
            //Start the status timer
            StartStatusTimer();
            // Removes the archive and extraction folders of an interrupted install so the next
            // download starts from empty paths.
            if (File.Exists(zipPath))
            {
                File.Delete(zipPath);
            }
            if (Directory.Exists(appTemlPath + "/"))
            {
                Directory.Delete(appTemlPath + "/", true);
            }
            if (Directory.Exists(appTemlPath2 + "/"))
            {
                Directory.Delete(appTemlPath2 + "/", true);
            }
        }
        /// <summary>
        /// Runs only after the server file has been parsed; the launcher versions are compared as
        /// plain strings, so any difference, not only a higher server version, brings up the
        /// prompt.
        /// </summary>
        private void UIStart()
        {
            if (_xmlVersionFile_L != _xmlVersionFileServer_L && updateL == true)
            {
                MessageBoxResult result = MessageBox.Show("Update launcher?", "Update", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // AllowUpdate closes this window after starting the updater.
                    AllowUpdate();
                }
                else //IF NO PRESSED
                {
                    // On No, shows the local and server launcher versions, then continues to
                    // ShowVersions.
                    MessageBox.Show(this._xmlVersionFile_L + "/" + this._xmlVersionFileServer_L, "Це хуйня полная", MessageBoxButton.OK);
                }
            }
            //WinTryStr
            ShowVersions();
        }
        /// <summary>
        /// Reads version.xml and, at each Main element, jumps to the following version_L and takes
        /// its text; also called from DeleteDownloadFiles on a worker thread after an install, to
        /// pick up the new game version.
        /// </summary>
        private void LocateVersionXML()
        {
            //Read version file
            XmlReader xmlReader = XmlReader.Create(xmlFile);
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "Main")
                    {
                        xmlReader.ReadToFollowing("version_L");
                        _xmlVersionFile_L = xmlReader.ReadElementContentAsString();
                    }
                }
            }
            xmlReader.Dispose();
            if (File.Exists(@"Game\Version.txt"))
            {
                // The whole file text, including any trailing line break, is compared with the
                // server game version exactly.
                _xmlVersionFile_G = File.ReadAllText(@"Game\Version.txt");
            }
            else
            {
                _xmlVersionFile_G = "0.0.0";
            }

        }
        /// <summary>
        /// Probes the server root with HttpClient and only on a success status downloads
        /// versionServer.xml; any exception, such as no network or a malformed Uri, shows the
        /// offline text, while a non-success status leaves Servo unchanged.
        /// </summary>
        public async void ServerXMLDownload()
        {
            try
            {
                var serverClient = new HttpClient();
                var responseServerClient = await serverClient.GetAsync(new Uri(Properties.Settings.Default.Server));
                //Check internet
                if (responseServerClient.IsSuccessStatusCode == true)
                {
                    WebClient client = new WebClient();
                    // The completion handler is attached before the download starts, and it leads
                    // on to parsing and UIStart.
                    client.DownloadFileCompleted += ServerVersionDownloadCompleted;
                    client.DownloadFileAsync(new Uri(Properties.Settings.Default.Server + "/AB_U_L/main/Assets/versionServer.xml"), @"Assets/versionServer.xml");
                    Servo.Text = "Server online";
                }
            }
            catch
            {
                Servo.Text = "Сервак наелся и спит!";
            }
        }

        //начинает отменять загрузку при нажатии ButtonCancelDownloadApp
        private void ButtonCancelDownloadApp(object sender, RoutedEventArgs e)
        {
            // CancelAsync makes GameDownloadCompleted run with Cancelled set, which shows the
            // error box.
            this.clientDownloadApp.CancelAsync();
            this.clientDownloadApp.Dispose();
            // Blocks the UI thread for one second before the progress is cleared and the partial
            // archive deleted.
            Thread.Sleep(1000);
            //Update bar and text
            this.Dispatcher.BeginInvoke(new MyDelegate(this.ShowProgressCleared));
            if (File.Exists(zipPath))
            {
                File.Delete(zipPath);
            }
            // Restores Start Game and clears both flags even when no game is installed; the next
            // tick switches to Download if the executable is missing.
            this.EnableStartGameButton();
        }
        //Downloading version.xml from server
        private void ServerVersionDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // On failure UIStart is not called, so the launcher prompt and the version display are
            // skipped.
            if (e.Error != null || e.Cancelled)
            {
                MessageBox.Show("Error " + e.Error);
            }
            else
            {
                ServerVersionXML();
            }
        }
        //Locating the server version file
        public void ServerVersionXML()
        {
            // DTD processing is prohibited; ReadToFollowing only moves forward, so version,
            // version_L and Bytesq must follow Main in that order, and a non-integer Bytesq makes
            // ReadElementContentAsInt throw.
            XmlTextReader xmlText = new XmlTextReader(@"Assets/versionServer.xml");
            xmlText.DtdProcessing = DtdProcessing.Prohibit;
            while (xmlText.Read())
            {
                if (xmlText.NodeType == XmlNodeType.Element)
                {
                    if (xmlText.Name == "Main")
                    {
                        xmlText.ReadToFollowing("version");
                        _xmlVersionFileServer_G = xmlText.ReadElementContentAsString();
                        xmlText.ReadToFollowing("version_L");
                        _xmlVersionFileServer_L = xmlText.ReadElementContentAsString();
                        xmlText.ReadToFollowing("Bytesq");
                        _xmlBytesFileGameFromServer = xmlText.ReadElementContentAsInt();
                    }
                }
            }
            xmlText.Dispose();
            //Compare versions
            UIStart();
        }
        //Outputting the values of version.xml and versionserver.xml to the textblocks
        private void ShowVersions()
        {
            // TextBlokUpdate shows local launcher/game versions and TextBlockUpdate the server
            // ones.
            TextBlokUpdate.Text = "L: " + _xmlVersionFile_L + "/" + _xmlVersionFile_G;
            TextBlockUpdate.Text = "S: " + _xmlVersionFileServer_L + "/" + _xmlVersionFileServer_G;
        }
        //Update launcher started
        private void AllowUpdate()
        {
            // Starts the updater from the working directory, then closes the launcher.
            ProcessStartInfo startInfoUpdate = new ProcessStartInfo();
            startInfoUpdate.FileName = @"UpdateScam.exe";
            Process processUpdate = new Process();
            processUpdate.StartInfo = startInfoUpdate;
            processUpdate.Start();
            this.Close();
        }
        //Starting the game
        private void ButtonStartGame(object sender, RoutedEventArgs rea)
        {
            ProcessStartInfo startInfoGame = new ProcessStartInfo();
            startInfoGame.FileName = @"Game\Test_NetWork.exe";
            Process processGame = new Process();
            processGame.StartInfo = startInfoGame;
            processGame.Start();
            // The Id lets the timer track the game; the button becomes Stop only on the next tick,
            // up to 3 seconds later.
            idProcessApp = processGame.Id;
        }
        //stop game
        private void ButtonGameStop(object sender, RoutedEventArgs rea)
        {
            // Only records the request; StatusTimerTick does the killing.
            Stopapp = true;
        }
        //TIMER 3000ms
        private void StartStatusTimer()
        {
            // DispatcherTimer ticks on the UI thread, so the handler may touch controls directly.
            dispTimer = new DispatcherTimer();
            dispTimer.Tick += new EventHandler(StatusTimerTick);
            dispTimer.Interval = new TimeSpan(0, 0, 3);
            dispTimer.Start();
        }
        public async void StatusTimerTick(Object source, EventArgs ea)
        {
            // Found when a process Id equals idProcessApp: appStarting becomes true and the loop
            // stops; otherwise every non-matching process sets it false, so it ends false. With an
            // empty list it keeps its previous value.
            Process[] processesUsers = Process.GetProcesses();
            foreach (Process allprocess in processesUsers)
            {
                // Checked on the first iteration using the previous tick's appStarting; that value
                // is true only after a match with a non-null idProcessApp, so the cast cannot meet
                // null.
                if (appStarting == true && Stopapp == true)
                {
                    try
                    {
                        Process.GetProcessById((int)idProcessApp).Kill();
                    }
                    catch (ArgumentException)
                    {
                        //the game has already exited
                    }
                    Stopapp = false;
                }
                if (allprocess.Id == idProcessApp)
                {
                    appStarting = true;
                    break;
                }
                else if (allprocess.Id != idProcessApp)
                {
                    appStarting = false;
                }
            }
            // Every branch removes all four handlers first; removing one that isn't attached does
            // nothing, so at most one handler stays on the button.
            if (appStarting == true)
            {
                Button.Click -= ButtonStartGame;
                Button.Click -= ButtonGameStop;
                Button.Click -= ButtonDownloadGame;
                Button.Click -= ButtonCancelDownloadApp;
                Button.Click += ButtonGameStop;
                Button.Content = "Stop";
            }
            else
            {
                //Checking for a game
                if (!File.Exists(@"Game\Test_NetWork.exe") && isDownloading == false && isInstalling == false)
                {
                    Button.Click -= ButtonStartGame;
                    Button.Click -= ButtonGameStop;
                    Button.Click -= ButtonDownloadGame;
                    Button.Click -= ButtonCancelDownloadApp;
                    Button.Content = "Download";
                    Button.Click += ButtonDownloadGame;
                }
                //Comparison of local and server versions
                else if (_xmlVersionFile_G != _xmlVersionFileServer_G && _xmlVersionFile_G != "0.0.0" && isDownloading == false && isInstalling == false)
                {
                    Button.Click -= ButtonStartGame;
                    Button.Click -= ButtonGameStop;
                    Button.Click -= ButtonDownloadGame;
                    Button.Click -= ButtonCancelDownloadApp;
                    Button.Content = "Update";
                    Button.Click += ButtonDownloadGame;
                }
                //Canceling downloads
                else if (isDownloading == true)
                {
                    Button.Click -= ButtonStartGame;
                    Button.Click -= ButtonGameStop;
                    Button.Click -= ButtonDownloadGame;
                    Button.Click -= ButtonCancelDownloadApp;
                    Button.Content = "Cancel";
                    Button.Click += ButtonCancelDownloadApp;
                }
                //Игнор кнопок
                else if (isInstalling == true)
                {
                    Button.Click -= ButtonStartGame;
                    Button.Click -= ButtonGameStop;
                    Button.Click -= ButtonDownloadGame;
                    Button.Click -= ButtonCancelDownloadApp;
                    // No handler is attached, so clicks do nothing during the install.
                    Button.Content = "";
                }
                //Кнопки включены
                else
                {
                    EnableStartGameButton();
                }
            }
            // Each tick makes its own HttpClient and disposes it after the server check.
            var serverClient = new HttpClient();
            try
            {
                var responseServerClient = await serverClient.GetAsync(new Uri(Properties.Settings.Default.Server));
                //Check internet
                if (responseServerClient.IsSuccessStatusCode == true)
                {
                    Servo.Text = "Server online";
                }
                else
                {
                    Servo.Text = "Сервак наелся и спит!";
                }
            }
            catch
            {
                Servo.Text = "Сервак наелся и спит!";
            }
            serverClient.Dispose();
        }

        //update or download app trigger
        private void ButtonDownloadGame(object sender, RoutedEventArgs rea)
        {
            //Reassigning the value to the button
            this.Button.Content = "Cancel";
            // Switches to Cancel at once instead of waiting for the next tick.
            this.Button.Click -= ButtonDownloadGame;
            this.Button.Click += ButtonCancelDownloadApp;
            isDownloading = true;
            ServerGameDownload();
        }

        //Downloading game from server
        public void ServerGameDownload()
        {
            // Maximum is in bytesDivisor units with integer division: a Bytesq of 81,920,000 gives
            // 10,000.
            ProgressDG.Maximum = _xmlBytesFileGameFromServer / bytesDivisor;
            // Detaching before attaching keeps repeated downloads on the shared client from
            // stacking handlers.
            this.clientDownloadApp.DownloadFileCompleted -= GameDownloadCompleted;
            this.clientDownloadApp.DownloadProgressChanged -= GameDownloadProgressChanged;
            this.clientDownloadApp.DownloadFileCompleted += new AsyncCompletedEventHandler(GameDownloadCompleted);
            // Downloads the main-branch archive of the game repository to zipPath.
            this.clientDownloadApp.DownloadFileAsync(new Uri(Properties.Settings.Default.Server + "/AB_U_G/archive/refs/heads/main.zip"), zipPath);
            this.clientDownloadApp.DownloadProgressChanged += new DownloadProgressChangedEventHandler(GameDownloadProgressChanged);
        }
        /// <summary>
        /// Clears isDownloading; on success blanks the button, sets isInstalling so the timer
        /// leaves it inert, and moves the install onto a worker thread.
        /// </summary>
        private void GameDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            isDownloading = false;
            Button.Click -= ButtonCancelDownloadApp;
            //Checking for errors or canceling a download
            if (e.Error != null || e.Cancelled)
            {
                MessageBox.Show("Error: " + e.Error + " " + e.Cancelled);
                clientDownloadApp.Dispose();
                isInstalling = false;
            }
            else
            {
                this.Button.Content = "";
                isInstalling = true;
                Downloadt.Text = "Delete old version game...";
                threadDeleteOldGame = new Thread(this.DeleteOldGame);
                threadDeleteOldGame.Start();
            }
        }
        //Deleting the old game and the temporary folders
        public void DeleteOldGame()
        {
            // This runs on a worker thread, so UI changes go through Dispatcher.BeginInvoke.
            this.Dispatcher.BeginInvoke(new MyDelegate(this.ShowProgressDeleteOldGame));
            // Game is recreated only when it existed; MoveGameFiles creates it otherwise.
            if (Directory.Exists("Game/"))
            {
                Directory.Delete("Game/", true);
                Directory.CreateDirectory("Game");
            }
            if (Directory.Exists(appTemlPath + "/"))
            {
                Directory.Delete(appTemlPath + "/", true);
            }
            // The extraction folders are made empty because ExtractToDirectory in UnzipDownload
            // throws when a target file already exists.
            if (!Directory.Exists(appTemlPath + "/"))
            {
                Directory.CreateDirectory(appTemlPath + "/");
            }
            if (Directory.Exists(appTemlPath2 + "/"))
            {
                Directory.Delete(appTemlPath2 + "/", true);
            }
            if (!Directory.Exists(appTemlPath2 + "/"))
            {
                Directory.CreateDirectory(appTemlPath2 + "/");
            }
            isStartUnzipUpdateFileApp = true;
            //wait for his drawing
            Thread.Sleep(2000);
            // UnpackGame runs on this same thread, which stays busy for the rest of the install.
            UnpackGame();
        }
        //Update bar and text from the install threads
        public void ShowProgressDeleteOldGame()
        {
            ProgressDG.Value = 0;
            // Switches the bar from download units to five install steps; the ShowProgress methods
            // below set the values 1 to 5.
            ProgressDG.Maximum = 5;
        }
        public void ShowProgressUnzipDownload()
        {
            ProgressDG.Value = 1;
            Downloadt.Text = ".zip -> .zip + tolm";
        }
        public void ShowProgressUnzipGameArchive()
        {
            ProgressDG.Value = 2;
            Downloadt.Text = ".zip + tolm -> Files game";
        }
        public void ShowProgressMoveGameFiles()
        {
            ProgressDG.Value = 3;
            Downloadt.Text = "Files game -> Game";
        }
        public void ShowProgressDeleteDownloadFiles()
        {
            ProgressDG.Value = 4;
            Downloadt.Text = "Cleaning Upload Files";
        }
        public void ShowProgressGameInstalled()
        {
            ProgressDG.Value = 5;
            Downloadt.Text = "The game is installed";
        }
        public void ShowProgressCleared()
        {
            ProgressDG.Value = 0;
            Downloadt.Text = "";
        }
        //runs in thread "threadDeleteDownloadFiles"
        public void DeleteDownloadFiles()
        {
            // Removes the archive and both extraction folders, rereads the versions, then queues
            // the version display, step 5 and the Start Game button, which also clears
            // isInstalling.
            this.Dispatcher.BeginInvoke(new MyDelegate(this.ShowProgressDeleteDownloadFiles));
            Thread.Sleep(2000);
            File.Delete(zipPath);
            Directory.Delete(appTemlPath, true);
            Directory.Delete(appTemlPath2, true);
            Thread.Sleep(2000);
            // Runs on the worker thread and only writes fields; the text blocks are updated
            // through the Dispatcher afterward.
            LocateVersionXML();
            this.Dispatcher.BeginInvoke(new MyDelegate(this.ShowVersions));
            this.Dispatcher.BeginInvoke(new MyDelegate(this.ShowProgressGameInstalled));
            this.Dispatcher.BeginInvoke(new MyDelegate(this.EnableStartGameButton));
            threadDeleteDownloadFiles.Abort();
        }
        //Buttons enabled: start game
        public void EnableStartGameButton()
        {
            // Removing both before adding keeps exactly one start handler on the button.
            this.Button.Click -= ButtonGameStop;
            this.Button.Click -= ButtonStartGame;
            this.Button.Click += ButtonStartGame;
            this.Button.Content = "Start Game";
            isInstalling = false;
            isDownloading = false;
        }
        //Unpacking into a temporary file
        public void UnpackGame()
        {
            // Each stage gets a new thread that is joined at once, so outer extraction, inner
            // extraction and the move run strictly in order with 2-second pauses;
            // DeleteDownloadFiles is started without a Join.
            Thread.Sleep(2000);
            threadUnzipDownload = new Thread(this.UnzipDownload);
            threadUnzipDownload.Start();
            threadUnzipDownload.Join();
            Thread.Sleep(2000);
            threadUnzipGameArchive = new Thread(this.UnzipGameArchive);
            threadUnzipGameArchive.Start();
            threadUnzipGameArchive.Join();
            Thread.Sleep(2000);
            threadMoveGameFiles = new Thread(this.MoveGameFiles);
            threadMoveGameFiles.Start();
            threadMoveGameFiles.Join();
            Thread.Sleep(2000);
            threadDeleteDownloadFiles = new Thread(this.DeleteDownloadFiles);
            threadDeleteDownloadFiles.Start();
            Thread.Sleep(1000);
            //stop thread "threadDeleteOldGame" after unzip
            threadDeleteOldGame.Abort();
        }
        //runs in thread "threadUnzipDownload"
        public void UnzipDownload()
        {
            this.Dispatcher.BeginInvoke(new MyDelegate(this.ShowProgressUnzipDownload));
            // On the first entry the whole archive is extracted through file.Archive, then the
            // flag is cleared and the loop stops; an archive with no entries extracts nothing and
            // leaves the flag set.
            zipfileServer = ZipFile.OpenRead(zipPath);
            foreach (ZipArchiveEntry file in zipfileServer.Entries)
            {
                if (isStartUnzipUpdateFileApp == true)
                {
                    file.Archive.ExtractToDirectory(appTemlPath);
                    isStartUnzipUpdateFileApp = false;
                    break;
                }
            }
            zipfileServer.Dispose();
            threadUnzipDownload.Abort();
        }
        //runs in thread "threadMoveGameFiles"
        public void MoveGameFiles()
        {
            this.Dispatcher.BeginInvoke(new MyDelegate(this.ShowProgressMoveGameFiles));
            // Moves each top-level entry of the extracted TestNetWork_2 folder into Game, deleting
            // a same-named entry first because MoveTo fails when the target exists.
            string[] dirs = Directory.GetFileSystemEntries(appTemlPath2 + "/TestNetWork_2");
            foreach (string dir in dirs)
            {
                FileAttributes attribut = File.GetAttributes(dir);
                DirectoryInfo fileDir = new DirectoryInfo(dir);
                FileInfo fileInfo = new FileInfo(dir);
                // Covers the case where no Game folder existed before the install.
                if (!Directory.Exists("Game/"))
                {
                    Directory.CreateDirectory(@"Game");
                }
                // The Directory attribute decides between moving a folder and moving a file.
                if ((attribut & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    if (Directory.Exists("Game/" + fileDir.Name))
                    {
                        Directory.Delete("Game/" + fileDir.Name, true);
                    }

                    fileDir.MoveTo("Game/" + fileDir.Name);
                }
                else if ((attribut & FileAttributes.Directory) != FileAttributes.Directory)
                {
                    if (File.Exists("Game/" + fileInfo.Name))
                    {
                        File.Delete("Game/" + fileInfo.Name);
                    }
                    fileInfo.MoveTo("Game/" + fileInfo.Name);
                }
            }
            threadMoveGameFiles.Abort();
        }
        public void UnzipGameArchive()
        {
            this.Dispatcher.BeginInvoke(new MyDelegate(this.ShowProgressUnzipGameArchive));
            // DotNetZip reads the inner archive, and ExtractAll overwrites existing files in
            // tempDirectoryUnzip2.
            Ionic.Zip.ZipFile gameArchive = Ionic.Zip.ZipFile.Read(zipPath2);
            gameArchive.ExtractAll(appTemlPath2, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
            foreach (Ionic.Zip.ZipEntry toExtract in gameArchive)
            {
                if (toExtract.FileName == "fileName")
                {
                    toExtract.Extract(appTemlPath2);
                }
            }
            gameArchive.Dispose();
            threadUnzipGameArchive.Abort();
        }
        /// <summary>
        /// Parameterless delegate used with Dispatcher.BeginInvoke to run the progress methods on
        /// the UI thread.
        /// </summary>
        public delegate void MyDelegate();

        private void GameDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs dpcea)
        {
            // Example: 4,096,000 of 8,192,000 bytes shows 500 || 1000 and 50%; the float cast
            // keeps the division from truncating to zero before the percentage is taken.
            Downloadt.Text = "Upload: " + (dpcea.BytesReceived / bytesDivisor) + " Kb" + " || " + (_xmlBytesFileGameFromServer / bytesDivisor) + " Kb // " + Math.Truncate(dpcea.BytesReceived / (float)_xmlBytesFileGameFromServer * 100f) + "%";
            ProgressDG.Value = dpcea.BytesReceived / bytesDivisor;
        }
    }
}

/*
 * Entry point and shared static state for the desktop application. Main prepares the log and work
 * folders, parses the command line, shows a logo dialog on its own thread, runs the MainFrame
 * window and, on exit, empties the work folder and saves registry settings. When a file is named
 * without -o, ProcessArguments hands off to ProcessCommandLine, which opens it, binds table data
 * and prints each requested page through PrintPageOfCommandLine. That handler and the formula-cell
 * handler read the static document, view, spread and page counters that ProcessCommandLine sets
 * up, so it must run before either fires in command-line mode.
 */
namespace Seltelix
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Printing;
  using System.IO;
  using System.Linq;
  using System.Threading;
  using System.Windows.Forms;
  using Seltelix.Objects;
  using Seltelix.PropSheet;

  /// <summary>
  /// アプリケーションクラス
  /// </summary>
  internal class ItiApp
  {
    /// <summary>
    /// 修正箇所の前にプリントか非プリントの判断を行っている変数がスレッドに関連しているため移動対応 by 2010/09/01
    /// </summary>
    private static bool _isPreview = false;

    /// <summary>
    /// アプリケーション終了フラグ by 2010/09/23 by 2010/10/05
    /// </summary>
    private static bool _isClosing = false;

    /// <summary>
    /// 矩形のオブジェクトかのフラグ by 2010/10/04
    /// </summary>
    private static bool _isRect = false;

    /// <summary>
    /// ワークパス
    /// </summary>
    public static string WorkPath;

    /// <summary>
    /// ログパス
    /// </summary>
    public static string LogPath;

    /// <summary>
    /// ログファイルネーム
    /// </summary>
    private static string strLogFileName;

    /// <summary>
    /// ロゴ表示スレッド
    /// </summary>
    public static Thread threadLogo;

    /// <summary>
    /// コマンドライン引数
    /// </summary>
    public static string[] command_args;

    #region Member Variables
    /// <summary>
    /// コードページ
    /// </summary>
    [NonSerialized]
    public static List<byte> m_listCharset = new List<byte>();

    /// <summary>
    /// フォント名
    /// </summary>    
    [NonSerialized]
    public static List<string> m_listFontNames = new List<string>();

    /// <summary>
    /// 表示開始行数
    /// </summary>
    [NonSerialized]
    public static int m_nBeginRow = 0;

    /// <summary>
    /// 一時スプレッドか
    /// </summary>
    [NonSerialized]
    public static bool IsTempSpread = false;

    /// <summary>
    /// 一時スプレッドのシート位置
    /// </summary>
    [NonSerialized]
    public static int TempSheetIndex = -1;

    /// <summary>
    /// アプリケーションのキー
    /// </summary>
    [NonSerialized]
    public static int AppKey = -1;

    /// <summary>
    /// 横ストレッチ比率
    /// </summary>
    public static float fStrechX = 1f;

    /// <summary>
    /// 縦ストレッチ比率
    /// </summary>
    public static float fStrechY = 1f;

    /// <summary>
    /// 解像度(横)
    /// </summary>
    public static float fResolutionX = 1f;

    /// <summary>
    /// 解像度(縦)
    /// </summary>
    public static float fResolutionY = 1f;

    /// <summary>
    /// Position X
    /// </summary>
    public static float fCrdX = 0f;

    /// <summary>
    /// Position Y
    /// </summary>
    public static float fCrdY = 0f;
    #endregion

    /// <summary>
    /// ログの連番
    /// </summary>
    private static int nIdx = 0;

    /// <summary>
    /// 次のオブジェクトを印刷プレビューで表示するかどうか by 2010/09/01
    /// </summary>
    public static bool IsPreviewObjectPanel
    {
        get
        {
            return _isPreview;
        }
        set
        {
            _isPreview = value;
        }
    }

    /// <summary>
    /// アプリケーションが閉じるかどうか by 2010/09/23
    /// </summary>
    public static bool IsClosing
    {
        get
        {
            return _isClosing;
        }
        set
        {
            _isClosing = value;
        }
    }

    /// <summary>
    /// オブジェクトが矩形かのプロパティ
    /// </summary>
    public static bool IsRectObject
    {
        get
        {
            return _isRect;
        }
        set
        {
            _isRect = value;
        }
    }

    /// <summary>
    /// メインウインドウ
    /// </summary>
    public static MainFrame MainFrame
    {
        get
        {
            // Scans the open forms on each read and returns the first MainFrame, or null when none
            // is open, for example while arguments are still being parsed or after the window has
            // closed.
            foreach (Form form in Application.OpenForms)
            {
                if (form is MainFrame)
                {
                    return (MainFrame)form;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// スクリーンのサイズ
    /// </summary>
    public static PointF ScreenResolution
    {
        get
        {
            // With no form open there is nothing to create a Graphics from, so the common 96 by 96
            // DPI default is returned.
            if (Application.OpenForms.Count < 1)
            {
                return new PointF(96f, 96f);
            }

            // The DPI comes from whichever form is first in the open-forms list; the Graphics is
            // disposed before the value reaches the caller.
            using (var graphics = Application.OpenForms[0].CreateGraphics())
            {
                return new PointF(graphics.DpiX, graphics.DpiY);
            }
        }
    }

    /// <summary>
    /// スレッド処理
    /// </summary>
    public static void ThreadProc()
    {
        // Runs on threadLogo, which Main starts; the dialog is shown modally with its own message
        // loop on this thread, and the Join near the end of Main waits until it has been closed.
        LogoDlg logo = new LogoDlg() { TopMost = true };
        logo.ShowDialog();
    }

    /// <summary>
    /// Prepairs the working path.
    /// </summary>
    /// <returns>Path information string</returns>
    private static string PrepareLogPath()
    {
        // LogPath becomes the executable's folder and keeps its trailing separator, so
        // WriteLogFile and Main can append a file name directly; an executable at dir\app.exe
        // gives dir\.
        LogPath = Application.ExecutablePath;
        int nIdx = LogPath.LastIndexOf(Path.DirectorySeparatorChar);
        // The bounds check leaves the path as it is when no separator is found or when the
        // separator is already the last character.
        if (nIdx >= 0 && nIdx < (LogPath.Length - 1)) LogPath = LogPath.Substring(0, nIdx + 1);
        if(!Directory.Exists(LogPath))
        {
          Directory.CreateDirectory(LogPath);
        }

        return LogPath;
    }

    /// <summary>
    /// Prepairs the working path.
    /// </summary>
    private static void PrepaireWorkPath()
    {
      // The work folder is built under the per-user local application data folder from a fixed
      // subfolder plus the PathWork resource; Main deletes every file in it on exit, and
      // GetEnumFontFamilies writes its temporary file there.
      WorkPath  = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      WorkPath += "\\SolviRio_Japan";
      WorkPath += Properties.Resources.PathWork;
      if (!Directory.Exists(WorkPath))
      {
        Directory.CreateDirectory(WorkPath);
      }

      // ファイル操作権限を取得する
      try
      {
        var workDir = new System.IO.DirectoryInfo(WorkPath);
        var workDirSecurity = workDir.GetAccessControl();
        workDirSecurity.AddAccessRule(
        new System.Security.AccessControl.FileSystemAccessRule(
          System.Environment.UserDomainName + "\\" + System.Environment.UserName,
            System.Security.AccessControl.FileSystemRights.FullControl,
              System.Security.AccessControl.AccessControlType.Allow));
        workDir.SetAccessControl(workDirSecurity);
      }
      catch (Exception e)
      {
        WriteLogFile(e.ToString());
      }
    }

    /// <summary>
    /// Seltelixを起動する関数
    /// </summary>
    [STAThread]
    private static void Main()
    {
      // Order matters here: LogPath must be set before anything calls WriteLogFile, and WorkPath
      // before any code that writes temporary files into it.
      PrepareLogPath();
      PrepaireWorkPath();
      ItiRect.LoadDateTimeFormatList(0, "");

      //コマンドライン引数の処理 
      if (!ItiApp.ProcessArguments())
      {
        // False means either an argument error already shown to the user or a finished
        // command-line print, because ProcessCommandLine returns false on every path; in both
        // cases the application ends here without the logo or the main window.
        return;
      }

      // The logo runs on a separate thread so it can stay on screen while the main window is built
      // and run on this thread.
      threadLogo = new Thread(ThreadProc);
      threadLogo.Start();

      // Visual styles and the text rendering default are set before any form is created on this
      // thread, as WinForms requires.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      try
      {
        // Image codec filters are loaded from the startup folder; a failure is logged and the
        // application still starts.
        Seltelix.Extension.ImageCodec.LoadAllExtensionFilters(Application.StartupPath);
      }
      catch (Exception e)
      {
        WriteLogFile(e.ToString());
      }

      //アプリケーションディレクトリにあるTWAIN_LOG.logファイルを削除
      strLogFileName = LogPath + "TWAIN_LOG.log";
      // The log file is deleted once per start, so it holds only this session's entries; lines
      // logged earlier in this startup by the work-folder or codec steps are removed with it.
      try
      {
        if (File.Exists(strLogFileName))
        {
          File.Delete(strLogFileName);
        }
      }
      catch (Exception e)
      {
        WriteLogFile(e.ToString());
      }
      
      try
      {
        // AppKey ends up between 60 and 59 plus the executable's last-access millisecond; for a
        // millisecond of 250, Random.Next gives 0 to 249 and AppKey is 60 to 309, while a
        // millisecond of 0 makes Next return 0 and AppKey exactly 60.
        Random random = new Random();
        FileInfo fileInfo = new FileInfo(Application.ExecutablePath);
        AppKey = random.Next(fileInfo.LastAccessTime.Millisecond);            
        AppKey += 60;
        // Application.Run blocks until MainFrame closes; everything below runs as shutdown work.
        Application.Run(new MainFrame());
      }
      catch (Exception e)
      {
        // Out-of-memory gets a message box; every exception that escapes the main loop is logged
        // and shutdown continues normally.
        if (e is OutOfMemoryException)
        {
          MessageBox.Show(
                          "メモリ不足のため処理を中断しました。",
                          Application.ProductName,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Asterisk);
        }
        WriteLogFile(e.ToString());
      }

      // Shutdown steps run whether Run returned normally or through the logged exception above.
      MainClasses.ItiUndoRedoAction.ClearHistory();

      //ファイルの削除
      DirectoryInfo directoryInfo = new DirectoryInfo(ItiApp.WorkPath);
      try
      {
        // Every file directly inside the work folder is deleted; subfolders are left, and the
        // first file that cannot be deleted silently ends the loop with the remaining files kept.
        foreach (FileInfo file in directoryInfo.GetFiles())
        {
          file.Delete();
        }
      }
      catch
      {
      }

      // Both registry setting groups are written once, after the main window has closed.
      ItiRegistry.AutoValue.Save();
      ItiRegistry.Default.Save();

      // スレッド処理の完了まで待機
      threadLogo.Join();

      // The final collection runs only after the logo thread has been joined.
      GC.Collect();
    }

    /// <summary>
    /// WriteLogFile メソッド
    /// </summary>
    /// <param name="strWrite">出力する文字列</param>
    internal static void WriteLogFile(string strWrite)
    {
      try
      {
        // Each entry starts on a new line with a running index, a tab, then local hours, minutes,
        // seconds and milliseconds; index 3 at 14:05:09.042 gives 3, a tab, ":14h5m9s42'::", a tab
        // and then the text.
        strWrite = Environment.NewLine + nIdx.ToString() + "\t:" + string.Format("{0}h{1}m{2}s{3}'::\t", DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond) + strWrite;
        // nIdx counts entries for this process from 0 and is not reset when Main deletes the log
        // file.
        nIdx++;

        // The path is rebuilt on each call from LogPath, which PrepareLogPath sets at the very
        // start of Main.
        strLogFileName = LogPath + "TWAIN_LOG.log";

        // The file is opened in append mode and closed on every call; any I/O failure is
        // swallowed, so logging never throws to its caller.
        StreamWriter streamWriter = new StreamWriter(strLogFileName, true);
        streamWriter.Write(strWrite);
        streamWriter.Flush();
        streamWriter.Close();
      }
      catch
      {
      }
    }

    /// <summary>
    /// 文字列が数値か判断する
    /// </summary>
    /// <param name="strValue">文字列</param>
    /// <param name="bForce">入力を制限するフラグ</param>
    /// <returns>値が入っている場合はtrueを返し、それ以外はfalseを返す。</returns>
    public static bool IsNumeric(string strValue, bool bForce)
    {
      // Empty text and a lone minus sign are not numbers, while "0" alone is accepted whatever
      // bForce is.
      if (strValue.Length < 1 || strValue == "-")
      {
        return false;
      }

      if (strValue.Length == 1 && strValue == "0")
      {
        return true;
      }

      // The first character must be a minus sign or a digit; with bForce false the lowest allowed
      // first digit is '1', so "05" and "0.5" are rejected, and bForce true also allows a leading
      // zero.
      if (strValue[0] != '-' && (strValue[0] < (bForce ? '0' : '1') || strValue[0] > '9'))
        return false;

      bool isNumeric = true;
      bool found = false;
      // The rest may hold digits, any number of commas and at most one decimal point; "1,234.5"
      // passes, while "1.2.3" fails at the second point because found is already set.
      for (int i = 1; i < strValue.Length; i++)
      {
        if (!found && strValue[i] == '.')
        {
          found = true;
          continue;
        }

        if (strValue[i] == ',')
          continue;

        if (strValue[i] >= '0' && strValue[i] <= '9')
          continue;

        // Any character that is not a digit, a comma or the first point ends the scan as not
        // numeric; "--5" fails here on its second character.
        if (found || strValue[i] != '.')
        {
          isNumeric = false;
          break;
        }
      }

      return isNumeric;
    }

    /// <summary>
    /// UTF8形式かどうか判別
    /// </summary>
    /// <param name="sbInputStream">入力先ファイルストリーム</param>
    /// <returns>UTF8形式ならTRUEをFALSEを返す</returns>
    public static bool IsUTF8(FileStream sbInputStream)
    {
      // Reads Length bytes one at a time from the stream's current position, so the stream should
      // be at its start, and leaves the position advanced; checkByte holds how many continuation
      // bytes the open multi-byte sequence still needs.
      int count;
      byte charByte, checkByte;
      bool bAllAscii = true;
      long nLength = sbInputStream.Length;

      checkByte = 0x00;

      for (count = 0; count < nLength; count++)
      {
        charByte = (byte)sbInputStream.ReadByte();
        // Any byte with the high bit set marks the content as not pure ASCII.
        if ((charByte & 0x80) != 0)
        {
          bAllAscii = false;
        }

        if (checkByte == 0x00)
        {
          // For a lead byte the leading one bits are counted by shifting left; 0xE3 is 11100011,
          // the loop counts three ones, and the decrement leaves 2 continuation bytes expected.
          if (charByte >= 0x80)
          {
            do
            {
              charByte <<= 1;
              checkByte++;
            }
            while ((charByte & 0x80) != 0);
            checkByte--;
            // A count of zero means the byte had a single leading one, a 10xxxxxx byte with no
            // lead before it, which cannot start a UTF-8 sequence.
            if (checkByte == 0)
            {
              return false;
            }
          }
        }
        else
        {
          // While a sequence is open each byte must have the form 10xxxxxx; any other byte means
          // the data is not UTF-8.
          if ((charByte & 0xc0) != 0x80)
          {
            return false;
          }
          checkByte--;
        }
      }

      // A sequence still open when the stream ends is truncated, so the check fails.
      if (checkByte > 0)
      {
        return false;
      }

      // Pure ASCII also returns false, so true means at least one complete multi-byte sequence was
      // seen and no sequence was broken.
      if (bAllAscii)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// システムのフォントファミリを
    /// </summary>
    /// <returns>取得したフォントファミリ</returns>
    public static string GetEnumFontFamilies()
    {
      // Font names come back through a temporary file: EnumeriateFontFamilies writes to a file
      // named after the current tick count, its whole content is read with the system default
      // encoding, or the one its byte order mark indicates, and the file is deleted.
      string szFontList = "";
      try
      {
        string szFile = Environment.TickCount + ".log";
        // The file name is appended directly to WorkPath, so it lands inside that folder only when
        // WorkPath ends with a separator.
        string szPath = ItiApp.WorkPath + szFile;
        ItiDocument.EnumeriateFontFamilies(szPath);
        StreamReader fontReader = new StreamReader(szPath, System.Text.Encoding.Default, true);
        szFontList = fontReader.ReadToEnd();
        fontReader.Close();
        File.Delete(szPath);
      }
      catch (Exception ex)
      {
        // On any failure the error is logged and the font list is returned as an empty string.
        WriteLogFile(ex.ToString());
      }

      return szFontList;
    }

    /// <summary>
    /// フォントのUnicode整形文字取得
    /// </summary>
    /// <param name="szFontName">フォント名</param>
    /// <returns>Unicode整形文字を返す</returns>
    public static byte GetFontCharset(string szFontName)
    {
      // m_listFontNames and m_listCharset are parallel lists paired index for index; when their
      // lengths differ the pairing is not used and the fallback 128 is returned.
      if (ItiApp.m_listFontNames.Count != ItiApp.m_listCharset.Count)
      {
        return 128;
      }

      // Lookup is by exact, case-sensitive name and the first match wins; an unknown name also
      // yields 128.
      int nIndex = ItiApp.m_listFontNames.IndexOf(szFontName);
      if (nIndex < 0)
      {
        return 128;
      }

      return ItiApp.m_listCharset[nIndex];
    }

    #region NOT USED IN 6.0
    /// <summary>
    /// Itipro4構安者にリンクの数
    /// </summary>
    public static bool IsTP4 { get; set; }

    /// <summary>
    /// Itipro5構換者にリンクの数
    /// </summary>
    public static bool IsTP5 { get; set; }

    /// <summary>
    /// Get the row and column indexes from the given cell Tag.
    /// </summary>
    /// <param name="strTag"></param>
    /// <param name="nRow"></param>
    /// <param name="nColumn"></param>
    /// <returns></returns>
    public static int GetCellFromTag(string strTag, ref int nRow, ref int nColumn)
    {
      // Parses an A1-style tag: leading uppercase letters form a base-26 column counted from 1 and
      // then made 0-based, and the digits after them are the row as written. For "AB12" the loop
      // gives 1, then 1*26+2 = 28, the decrement makes the column 27, and the row is 12.
      nRow = 0;
      nColumn = 0;

      // An empty tag returns -1 with both outputs zero; every other tag returns 0.
      if (strTag == "")
        return -1;

      int i;
      for (i = 0; i < strTag.Length; i++)
      {
        // Only 'A' to 'Z' count toward the column; a lowercase letter or a digit stops the scan,
        // and a tag with no leading letters leaves the column at -1.
        if (strTag[i] < 'A' || 'Z' < strTag[i])
          break;

        nColumn = nColumn * 26 + (strTag[i] - 'A') + 1;
      }

      nColumn--;

      // The row is parsed only when a digit follows the letters; TryParse leaves 0 for text such
      // as "12x", and the row is not converted to 0-based.
      if (i < strTag.Length && char.IsNumber(strTag, i))
      {
        Int32.TryParse(strTag.Substring(i), out nRow);
      }
      else
      {
        nRow = 0;
      }

      return 0;
    }
    #endregion NOT USED IN 6.0

    #region COMMAND LINE CHECK

    /// <summary>
    /// Checks the passed in command line arguments.
    /// </summary>
    private static bool ProcessArguments()
    {
      // Arguments are read in order after the executable path. Options that take a value consume
      // the next argument through the i++ at the end of the loop; -dp and -a take none. Most
      // options need the file to be named earlier by -i or -o, otherwise InvalidOptionOrder is
      // thrown, and any exception ends parsing with a message and false.
      command_args = Environment.GetCommandLineArgs();
      try
      {
        for (int i = 1; i < command_args.Length; i++)
        {
          switch (command_args[i])
          {
            // -dp selects the system default printer and is rejected after a -p; a -p that comes
            // later is rejected by its own check, so the two never combine.
            case "-dp":
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else //デフォルトプリンター
              {
                if (PrinterName != "")
                  throw new Exception(Properties.Resources.InvalidPrinterOption);

                DefaultPrinter = true;
              }
              break;
            case "-p":
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else //プリンター
              {
                if (DefaultPrinter)
                  throw new Exception(Properties.Resources.InvalidPrinterOption);

                // The printer name is the next argument; ProcessCommandLine later accepts it when
                // it is part of an installed printer's name.
                PrinterName = command_args[i + 1];
              }
              break;
            case "-i":
              // -i is ignored once -o has set IsProcessCommandLaunch, so -o wins over any later
              // -i.
              if (!IsProcessCommandLaunch)
              {
                FileName = command_args[i + 1];
              }
              break;
            case "-o":
              // -o must be the first file option and accepts only .tp2 to .tp6, compared
              // case-sensitively; it marks the run as an interactive open, so no printing happens.
              if (FileName != "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else if (command_args[i + 1].EndsWith(".tp6")
                     || command_args[i + 1].EndsWith(".tp5")
                     || command_args[i + 1].EndsWith(".tp2")
                     || command_args[i + 1].EndsWith(".tp3")
                     || command_args[i + 1].EndsWith(".tp4"))
              {
                FileName = command_args[i + 1];
              }
              else
              {
                throw new Exception(Properties.Resources.InvalidFile);
              }
              IsProcessCommandLaunch = true;
              break;
            case "-d":
              // -d names a table data file and accepts only .xls, .xlsx, .csv or .sid;
              // ProcessCommandLine loads it over the document's own table.
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else if (command_args[i + 1].EndsWith(".xls")
                        || command_args[i + 1].EndsWith(".xlsx")
                        || command_args[i + 1].EndsWith(".csv")
                        || command_args[i + 1].EndsWith(".sid"))
              {
                TableName = command_args[i + 1];
              }
              else
              {
                throw new Exception(Properties.Resources.ExpectedItiproFileName);
              }
              break;
            case "-r":
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else
              {
                // -r takes 1-based rows: 'all', '0', one number, a range such as '3-5' giving 3, 4
                // and 5, or a comma list mixing both, such as '1,3-4' giving 1, 3 and 4.
                // Non-numeric parts make Convert.ToInt32 throw a FormatException, which is handled
                // after the loop.
                string[] szRows = command_args[i + 1].Split(',');
                if (szRows.Length == 1)
                {
                  if (command_args[i + 1].Equals("all"))
                  {
                    // 'all' and '0' only set IsAllRows and add no rows to the list.
                    IsAllRows = true;
                  }
                  else if (command_args[i + 1].Equals("0"))
                  {
                    IsAllRows = false;
                  }
                  else if (command_args[i + 1].Contains('-'))
                  {
                    szRows = command_args[i + 1].Split('-');
                    // A reversed range such as '5-3' adds nothing, because the loop start already
                    // exceeds its end.
                    for (int j = Convert.ToInt32(szRows[0]); j <= Convert.ToInt32(szRows[1]); j++)
                    {
                      Rows.Add(j);
                    }
                  }
                  else
                  {
                    Rows.Add(Convert.ToInt32(command_args[i + 1]));
                  }
                }
                else
                {
                  //--rows フラグによる複数選択した場合
                  foreach (string search in szRows)
                  {
                    if (!search.Contains('-'))
                    {
                      Rows.Add(Convert.ToInt32(search));
                    }
                    else
                    {
                      string[] arrRows = search.Split('-');
                      for (int j = Convert.ToInt32(arrRows[0]); j <= Convert.ToInt32(arrRows[1]); j++)
                      {
                        Rows.Add(j);
                      }
                    }
                  }
                }
              }
              break;

            case "-a":
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else
              {
                // -a prints every page and takes no value, so continue skips the i++ that would
                // otherwise swallow the next argument.
                IsAllPages = true;
                IsProcessMultiTab = true;
                continue;
              }

            case "-t":
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else
              {
                // -t uses the same number, range and list syntax as -r for 1-based page numbers;
                // '0' turns multi-page processing off, and any page added turns it on.
                string[] szPages = command_args[i + 1].Split(',');
                if (szPages.Length == 1)
                {
                  if (command_args[i + 1].Equals("0"))
                  {
                    IsProcessMultiTab = false;
                  }
                  else if (command_args[i + 1].Contains('-'))
                  {
                    szPages = command_args[i + 1].Split('-');
                    for (int j = Convert.ToInt32(szPages[0]); j <= Convert.ToInt32(szPages[1]); j++)
                    {
                      Pages.Add(j);
                    }
                  }
                  else
                  {
                    Pages.Add(Convert.ToInt32(command_args[i + 1]));
                  }
                }
                else
                {
                  foreach (string search in szPages)
                  {
                    if (!search.Contains('-'))
                    {
                      Pages.Add(Convert.ToInt32(search));
                    }
                    else
                    {
                      string[] arrPages = search.Split('-');
                      for (int j = Convert.ToInt32(arrPages[0]); j <= Convert.ToInt32(arrPages[1]); j++)
                      {
                        Pages.Add(j);
                      }
                    }
                  }
                }
                if (Pages.Count > 0)
                {
                  IsProcessMultiTab = true;
                }
              }
              break;

            case "-b":
              // HasPrintBackground is set before the order check and records that -b was given;
              // its value must be on or off, in any letter case.
              HasPrintBackground = true;
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else
              {
                if (command_args[i + 1].ToLower().Equals("on"))
                {
                  IsPrintBackground = true;
                }
                else if (command_args[i + 1].ToLower().Equals("off"))
                {
                  IsPrintBackground = false;
                }
                else
                {
                  throw new Exception(Properties.Resources.ExpectedBoolValue);
                }
              }
              break;
            case "-s":
              // -s follows the same on/off rule as -b, and HasBookPrintMode records that it was
              // given.
              HasBookPrintMode = true;
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else
              {
                if (command_args[i + 1].ToLower().Equals("on"))
                {
                  IsBookPrintMode = true;
                }
                else if (command_args[i + 1].ToLower().Equals("off"))
                {
                  IsBookPrintMode = false;
                }
                else
                {
                  throw new Exception(Properties.Resources.ExpectedBoolValue);
                }
              }
              break;
            case "-n":
              if (FileName == "")
              {
                throw new Exception(Properties.Resources.InvalidOptionOrder);
              }
              else
              {
                // -n is the copy count; a value below 1 is reported and parsing stops with false,
                // while a non-number throws a FormatException.
                PageCount = Convert.ToInt32(command_args[i + 1]);
                if (PageCount < 1)
                {
                  MessageBox.Show(Properties.Resources.InvalidPrintCopies, Application.ProductName);
                  return false;
                }
              }
              break;
            default:
              // Any other argument checks only the first argument: if it names a .tp2 to .tp6
              // file, that becomes FileName and the method returns true at once, skipping the
              // remaining arguments and every check after the loop, so Main goes on to show the
              // main window.
              if (command_args[1].EndsWith(".tp6")
                || command_args[1].EndsWith(".tp5")
                || command_args[1].EndsWith(".tp2")
                || command_args[1].EndsWith(".tp3")
                || command_args[1].EndsWith(".tp4"))
              {
                FileName = command_args[1];
              }
              else if (command_args.Length > 2)
              {
                throw new Exception(Properties.Resources.InvalidOption);
              }
              else
              {
                throw new Exception(Properties.Resources.InvalidFile);
              }

              return true;
          }

          // Each value-taking option consumes its value here; the default case never reaches this
          // line because it returns or throws.
          if (command_args[i] != "-dp")
          {
            i++;
          }
        }

        // When all pages or several pages are requested, the table options are discarded: the
        // table file, the row list and the all-rows flag are cleared.
        if (IsAllPages || (IsProcessMultiTab && Pages.Count > 1))
        {
          // Page が指定されている場合は Table 無視
          TableName = "";
          Rows.Clear();
          IsAllRows = false;
        }
      }
      catch (FormatException ex)
      {
        // A malformed number in -r, -t or -n ends up here with a generic message.
        WriteLogFile(ex.Message);
        MessageBox.Show("正確な値を入力してください。", Application.ProductName);
        return false;
      }
      catch (Exception ex)
      {
        WriteLogFile(ex.Message);
        MessageBox.Show(ex.Message, Application.ProductName);
        return false;
      }

      // No file at all means a plain interactive start; a named file must exist.
      if (FileName.Length > 0)
      {
        if (!File.Exists(FileName))
        {
          MessageBox.Show(string.Format(Properties.Resources.FileNoFile, FileName), Application.ProductName);
          return false;
        }
      }
      else
      {
        return true;
      }

      if (command_args.Length == 1)
      {
        return true;
      }

      // A table file, when one is given, must exist as well.
      if (TableName.Length > 0 && !File.Exists(TableName))
      {
        MessageBox.Show(string.Format(Properties.Resources.FileNoFile, TableName), Application.ProductName);
        return false;
      }

      // -o stops here with true, so the file is opened in the main window and nothing is printed.
      if(IsProcessCommandLaunch)
      {
        return true;
      }

      // Requested rows are 1-based; this turns '-r 1-3' into sheet rows 0, 1 and 2 before
      // printing.
      for (int i = 0; i < Rows.Count; i++)
      {
        Rows[i] = Rows[i] - 1;
      }

      // The result is ProcessCommandLine's, which is false on every path, so a command-line print
      // ends the application in Main.
      return ProcessCommandLine();
    }

    #endregion COMMAND LINE CHECK

    #region COMMAND LINE

    /// <summary>
    /// コマンドラインのメソッド
    /// </summary>
    /// <returns>true</returns>
    private static bool ProcessCommandLine()
    {
      // IsProcessCommandLine switches SheetFormula_CellChanged to the private formula sheet and
      // itiDoc instead of the main window's.
      IsProcessCommandLine = true;

      // The formula sheet is 501 columns by 2001 rows, and its CellChanged event feeds formula
      // results into the document's text rectangles.
      fpSpread = new FarPoint.Win.Spread.FpSpread();
      fpSpreadForFormula = new FarPoint.Win.Spread.FpSpread();
      fpSheetForFormula = new FarPoint.Win.Spread.SheetView();

      fpSpreadForFormula.Sheets.Add(fpSheetForFormula);
      fpSheetForFormula.ColumnCount = 501;
      fpSheetForFormula.RowCount = 2001;
      fpSheetForFormula.CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(SheetFormula_CellChanged);

      // Every page of the job is drawn by PrintPageOfCommandLine, which reads the static itiDoc,
      // fpSpread and page counters set up below.
      printDocument = new System.Drawing.Printing.PrintDocument();
      printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintPageOfCommandLine);

      // Deserialization resolves types through ItiDocumentBinder.
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter =
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter() { Binder = new ItiDocumentBinder() };
      FileStream fileStream = null;
      string szFileName = FileName;
      try
      {
        // ファイル名の検索 
        if (Path.GetExtension(szFileName) == "")
        {
          // A name without an extension is first tried as given, then with .tp6, .tp5, .tp4, .tp3
          // and .tp2 in that order; the first existing file wins, and when none exists a
          // FileNotFoundException is handled below.
          string szTP3 = szFileName + ".tp3";
          string szTP4 = szFileName + ".tp4";
          string szTP2 = szFileName + ".tp2";
          string szTP5 = szFileName + ".tp5";
          string szTP6 = szFileName + ".tp6";
          if (File.Exists(szFileName))
          {
            // 拡張子のないファイルがあれば、その名前のまま開く
          }
          else if (File.Exists(szTP6))
          {
            szFileName = szTP6;
          }
          else if (File.Exists(szTP5))
          {
            szFileName = szTP5;
          }
          else if (File.Exists(szTP4))
          {
            szFileName = szTP4;
          }
          else if (File.Exists(szTP3))
          {
            szFileName = szTP3;
          }
          else if (File.Exists(szTP2))
          {
            szFileName = szTP2;
          }
          else
          {
            throw new FileNotFoundException();
          }
        }

        // Only .tp6 files hold several addressable pages: every other format prints all of its
        // pages, and a .tp6 without -a or -t prints page 1.
        if (Path.GetExtension(szFileName) != ".tp6")
        {
          IsAllPages = true;
        }
        else
        {
          if (!IsAllPages && Pages.Count == 0)
          {
            //コマンドラインに指定がない場合は、1ページ目を指定する。
            Pages.Add(1);
          }
        }

        //Itipro3形式の場合
        if (Path.GetExtension(szFileName) != ".tp4"
              && Path.GetExtension(szFileName) != ".tp5"
                && Path.GetExtension(szFileName) != ".tp6")
        {
          // Any extension other than .tp4, .tp5 or .tp6, including a file found without an
          // extension, is read by OpenItipro3File into a new single-tab document; this branch
          // skips the background-image check and the paper settings applied to the other formats.
          itiDoc = new Iti6Document();

          //Itipro4ドキュメントを開く
          ItiDocument tabDoc = new ItiDocument();
          itiDoc.CurrentPage = 0;
          itiDoc.TabDocument = tabDoc;
          itiDoc.m_strFileName = szFileName;
          itiDoc.TabDocument.m_strFileName = szFileName;
          tabDoc.OpenItipro3File(szFileName);
        }
        else //Itipro4形式の場合
        {
          //すべて変換する
          if (Path.GetExtension(szFileName) != ".tp5" && Path.GetExtension(szFileName) != ".tp6")
          {
            // .tp4 and .tp5 files are first converted by their linker, which returns the path of a
            // file that is deserialized as a single ItiDocument; .tp6 files are deserialized
            // directly as a whole Iti6Document, and IsTP4 and IsTP5 record which conversion ran.
            string szTarPath = Seltelix.Extension.Itipro4Linker.Itipro4Linker.Convert(szFileName);
            fileStream = new FileStream(szTarPath, FileMode.Open);
            IsTP4 = true;
          }
          else if (Path.GetExtension(szFileName) != ".tp6")
          {
            string szTarPath = Seltelix.Extension.Itipro5Linker.Itipro5Linker.Convert(szFileName);
            fileStream = new FileStream(szTarPath, FileMode.Open);
            IsTP5 = true;
          }
          else
          {
            fileStream = new FileStream(szFileName, FileMode.Open);
          }

          itiDoc = new Iti6Document();
          try
          {
            if (IsTP4 || IsTP5)
            {
              itiDoc.CurrentPage = 0;
              itiDoc.TabDocument = (ItiDocument)binaryFormatter.Deserialize(fileStream);
            }
            else
            {
              itiDoc = (Iti6Document)binaryFormatter.Deserialize(fileStream);
            }
          }
          catch (Exception ex)
          {
            // A SerializationException is reported and ends the method; any other exception from
            // deserialization is swallowed and leaves the fresh Iti6Document created above in
            // itiDoc.
            if (ex is System.Runtime.Serialization.SerializationException)
            {
              MessageBox.Show(string.Format(Properties.Resources.FileNoFile, szFileName), Application.ProductName);
              itiDoc = null;
            }
          }

          if (itiDoc == null)
          {
            return false;
          }

          itiDoc.m_strFileName = szFileName;
          itiDoc.CurrentPage = 0;
          // For these formats a document without a background image is not printed, and the method
          // returns false.
          bool hasImage = (itiDoc.TabDocument.BackgroundImage != null);

          if (!hasImage)
          {
            return false;
          }

          // Orientation and paper size come from the document; m_bPrintPortrait false means
          // landscape.
          printDocument.DefaultPageSettings.Landscape = !(itiDoc.TabDocument.m_bPrintPortrait);
          printDocument.DefaultPageSettings.PaperSize = itiDoc.TabDocument.m_PaperSize;
        }
      }
      catch (FileNotFoundException)
      {
        MessageBox.Show("'" + szFileName + "' が見つかりません。", Application.ProductName);
        return false;
      }
      catch (ArgumentNullException ex)
      {
        MessageBox.Show(ex.Message, Application.ProductName);
        return false;
      }
      catch (System.Runtime.Serialization.SerializationException ex)
      {
        MessageBox.Show(ex.Message, Application.ProductName);
        return false;
      }
      catch (System.Security.SecurityException ex)
      {
        MessageBox.Show(ex.Message, Application.ProductName);
        return false;
      }
      catch (Exception ex)
      {
        MessageBox.Show(Properties.Resources.FileOpenError0 + "\n" + ex.Message, Application.ProductName);
        return false;
      }
      finally
      {
        // The stream is closed on every path, including the early returns inside the try.
        if (fileStream != null)
        {
          fileStream.Close();
        }
      }

      // Pages become 0-based indexes: with all pages they run from 0 to DocumentCount - 1,
      // otherwise '-t 2,4' becomes 1 and 3.
      if (IsAllPages)
      {
        Pages.Clear();
        for (int i = 0; i < itiDoc.DocumentCount; i++)
        {
          Pages.Add(i);
        }
      }
      else
      {
        for (int i = 0; i < Pages.Count; i++)
        {
          Pages[i] = Pages[i] - 1;
        }
      }

      foreach (int nPage in Pages)
      {
        // Each page is prepared and printed in turn; after CurrentPage is set, everything below
        // works on itiDoc.TabDocument.
        itiDoc.CurrentPage = nPage;

        foreach (ItiDrawObject drwObj in itiDoc.TabDocument.m_listObjects)
        {
          //修正箇所 直前にアプリケーションを呼び出していたデータをコマンド変換した際の、オブジェクト不明エラー対応 by 2010/12/03
          drwObj.m_pDocument = itiDoc.TabDocument;

          // Every drawing object, including table parts and direct group members, is pointed back
          // at this tab document and given default fonts where empty before any refresh reads
          // document data.
          if (drwObj is ItiRect)
          {
            (drwObj as ItiRect).SetEmptyedDefaultFont();
            // A stored positive m_nIndex is copied to Index before the rectangle refreshes.
            if ((drwObj as ItiRect).m_nIndex > 0)
            {
              drwObj.Index = (drwObj as ItiRect).m_nIndex;
            }
            (drwObj as ItiRect).Refresh();
          }
          else if (drwObj is ItiTableLink)
          {
            // After the linked rectangles are rebound, AssignCellLabel runs and BeginRow is
            // assigned its own value so its setter runs again against this document.
            foreach (ItiRect rect in (drwObj as ItiTableLink).m_listLinkRect)
            {
              rect.SetEmptyedDefaultFont();
              rect.m_pDocument = itiDoc.TabDocument;
            }
            (drwObj as ItiTableLink).AssignCellLabel();
            (drwObj as ItiTableLink).BeginRow = (drwObj as ItiTableLink).BeginRow;
          }
          else if (drwObj is ItiLabelTable)
          {
            // Label tables rebind their rectangles, checks, images and shapes, and refresh the
            // rectangles, before their cell labels and BeginRow are reapplied.
            ItiLabelTable labelTable = (drwObj as ItiLabelTable);

            foreach (ItiRect rect in labelTable.m_listRects)
            {
              rect.SetEmptyedDefaultFont();
              rect.m_pDocument = itiDoc.TabDocument;
              rect.Refresh();
            }

            foreach (ItiCheck check in labelTable.m_listChecks)
            {
              check.m_pDocument = itiDoc.TabDocument;
            }

            foreach (ItiImage image in labelTable.m_listImages)
            {
              image.m_pDocument = itiDoc.TabDocument;
            }

            foreach (ItiShape shape in labelTable.m_listShapes)
            {
              shape.m_pDocument = itiDoc.TabDocument;
            }

            labelTable.AssignCellLabel();
            labelTable.BeginRow = labelTable.BeginRow;
          }
          else if (drwObj is ItiGroup)
          {
            // Only direct members of a group are visited, with the same per-type handling as
            // top-level objects.
            foreach (ItiDrawObject obj in (drwObj as ItiGroup).m_listGroupObject)
            {
              //修正箇所 直前にアプリケーションを呼び出していたデータをコマンド変換した際の、オブジェクト不明エラー対応 by 2010/12/03
              obj.m_pDocument = itiDoc.TabDocument;

              if (obj is ItiRect)
              {
                (obj as ItiRect).SetEmptyedDefaultFont();
                if ((obj as ItiRect).m_nIndex > 0)
                {
                  obj.Index = (obj as ItiRect).m_nIndex;
                }
                (obj as ItiRect).Refresh();
              }
              else if (obj is ItiTableLink)
              {
                foreach (ItiRect rect in (obj as ItiTableLink).m_listLinkRect)
                {
                  rect.SetEmptyedDefaultFont();
                  rect.m_pDocument = itiDoc.TabDocument;
                }
                (obj as ItiTableLink).AssignCellLabel();
                (obj as ItiTableLink).BeginRow = (obj as ItiTableLink).BeginRow;
              }
              else if (obj is ItiLabelTable)
              {
                ItiLabelTable labelTable = (obj as ItiLabelTable);

                foreach (ItiRect rect in labelTable.m_listRects)
                {
                  rect.SetEmptyedDefaultFont();
                  rect.m_pDocument = itiDoc.TabDocument;
                }

                labelTable.AssignCellLabel();
                labelTable.BeginRow = labelTable.BeginRow;
              }
            }
          }
        }

        //フォルダ－sheet順で名前の最後を__(undersoreで挿入)    digit=0でも同じ 
        string s = itiDoc.m_strFileName;
        // Each page gets its own document name: the extension is stripped and the 1-based page
        // number appended, so report.tp6 at page index 0 becomes report_1.
        s = s.Substring(0, s.Length - Path.GetExtension(s).Length) + "_" + (nPage + 1).ToString();
        itiDoc.TabDocument.m_strFileName = s;

        //オブジェクトの選択状態やテーブルリンクの矩形を取得
        itiView = new ItiObjectView(itiDoc.TabDocument);
        // A new view is built for each page; ItiRectSet objects are selected in it and groups draw
        // their outline.
        foreach (ItiDrawObject drwObj in itiDoc.TabDocument.m_listObjects)
        {
          if (drwObj is ItiRectSet)
          {
            itiView.select_object(drwObj, true);
          }

          if (drwObj is ItiGroup)
          {
            (drwObj as ItiGroup).m_bDrawOutLine = true;
          }
        }

        //リンクシートから見出し情報を保存
        bool bSetHeader = itiDoc.TabDocument.m_itiTable.m_bSetHeader;
        // rowlist records which sheet rows have their column-0 check set before a table file can
        // replace the sheet, so that choice can be restored on the new sheet when no -r rows were
        // given.
        List<int> rowlist = new List<int>();

        if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
        {
          var sheetRows = itiDoc.TabDocument.m_itiTable.m_sheet;
          for (int sh = 0; sh < sheetRows.RowCount; sh++)
          {
            // Column 0 holds the print check, and a null cell counts as unchecked.
            if (sheetRows.GetValue(sh, 0) != null && (bool)sheetRows.GetValue(sh, 0))
            {
              rowlist.Add(sh);
            }
          }
        }

        //複数ページ印刷指示の場合、BeginRowは、1ページ１行ずつ増やしていく。
        if (Path.GetExtension(szFileName) != ".tp6"
                || (Path.GetExtension(szFileName) == ".tp6" && Pages.Count == 1))
        {
          //コマンドラインに入力された印刷行指定がある場合」
          if (Rows.Count > 0)
          {
            //設定値をItiTableにセットする。
            // シートの印刷対象行情報をContextに上書き設定する。
            var sheet = itiDoc.TabDocument.m_itiTable.m_sheet;

            // Row selection applies to non-.tp6 files and to a .tp6 with a single page; the rows
            // are marked on the current sheet here and again after a table file is loaded below,
            // since loading replaces the sheet.
            if (sheet == null)
            {
              MessageBox.Show(Properties.Resources.InvalidSheetCount, Application.ProductName);
            }
            else
            {
              if (Rows.Count > 0)
              {
                Rows.Sort();
                // After sorting, Rows[0] is the smallest requested row; if even that lies past the
                // sheet's last row the user is warned, and the loop below still unchecks every
                // row.
                if (Rows[0] >= sheet.RowCount)
                {
                  MessageBox.Show(Properties.Resources.InvalidInputRows, Application.ProductName);
                }
              }

              // Column 0 becomes true for exactly the rows listed in Rows and false for all the
              // others.
              for (int i = 0; i < sheet.RowCount; i++)
              {
                if (Rows.IndexOf(i) < 0)
                {
                  // コマンドラインに指定がない場合はすべて印刷対象から外す。
                  sheet.SetValue(i, 0, false);
                }
                else
                {
                  // コマンドラインに指定がある場合は印刷対象にする。
                  sheet.SetValue(i, 0, true);
                }
              }
            }
          }

          // A fresh spread is created for this page and is filled with the document's sheet just
          // before printing.
          fpSpread = new FarPoint.Win.Spread.FpSpread();

          //テーブルリンクファイルがある場合
          string szExtension = Path.GetExtension(TableName).ToLower();
          szExtension = szExtension.Replace(".", "");
          bool bOk = false;
          if (szExtension == "csv")
          {
            // The existing sheet is disposed and cleared before the csv, Excel or .sid data is
            // loaded, so the load builds a new sheet.
            if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
            {
              itiDoc.TabDocument.m_itiTable.m_sheet.Dispose();
              itiDoc.TabDocument.m_itiTable.m_sheet = null;
            }
            bOk = itiDoc.TabDocument.m_itiTable.MakeDataTable(TableName, 0, true);
          }
          if (szExtension == "xls" || szExtension == "xlsx")
          {
            if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
            {
              itiDoc.TabDocument.m_itiTable.m_sheet.Dispose();
              itiDoc.TabDocument.m_itiTable.m_sheet = null;
            }
            bOk = itiDoc.TabDocument.m_itiTable.MakeExcelTable(TableName);
          }
          if (szExtension == "sid")
          {
            if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
            {
              itiDoc.TabDocument.m_itiTable.m_sheet.Dispose();
              itiDoc.TabDocument.m_itiTable.m_sheet = null;
            }
            bOk = itiDoc.TabDocument.OpenItipro3File(TableName);
          }

          CustomCheckCellType celltype = new CustomCheckCellType();

          //テーブルリンクファイルが存在する場合
          if (bOk)
          {
            // For csv and Excel data the header flag is reset and then reapplied through SetHeader
            // when the original table had a header.
            if (szExtension == "csv" || szExtension == "xls" || szExtension == "xlsx")
            {
              itiDoc.TabDocument.m_itiTable.m_bSetHeader = false;
              if (bSetHeader)
              {
                itiDoc.TabDocument.m_itiTable.SetHeader(true);
              }
            }

            //コマンドラインに入力された印刷行指定がある場合」
            if (Rows.Count > 0)
            {
              //設定値をItiTableにセットする。
              // シートの印刷対象行情報をContextに上書き設定する。
              var sheet = itiDoc.TabDocument.m_itiTable.m_sheet;

              // The same row marking as above is applied to the newly loaded sheet.
              if (sheet == null)
              {
                MessageBox.Show(Properties.Resources.InvalidSheetCount, Application.ProductName);
              }
              else
              {
                if (Rows.Count > 0)
                {
                  Rows.Sort();
                  if (Rows[0] >= sheet.RowCount)
                  {
                    MessageBox.Show(Properties.Resources.InvalidInputRows, Application.ProductName);
                  }
                }

                for (int i = 0; i < sheet.RowCount; i++)
                {
                  if (Rows.IndexOf(i) < 0)
                  {
                    // コマンドラインに指定がない場合はすべて印刷対象から外す。
                    sheet.SetValue(i, 0, false);
                  }
                  else
                  {
                    // コマンドラインに指定がある場合は印刷対象にする。
                    sheet.SetValue(i, 0, true);
                  }
                }
              }
            }
            else
            {
              //コマンドラインで行数指定をしない場合はシート上で設定した印刷設定にする。
              for (int i = 0; i < itiDoc.TabDocument.m_itiTable.m_sheet.Rows.Count; i++)
              {
                // Without -r, each column-0 cell is given a CustomCheckCellType if needed and its
                // check restored from rowlist, keeping the row choice saved in the file.
                if (!(itiDoc.TabDocument.m_itiTable.m_sheet.GetCellType(i, 0) is CustomCheckCellType))
                {
                  itiDoc.TabDocument.m_itiTable.m_sheet.Cells[i, 0].CellType = celltype;
                }

                if (rowlist.IndexOf(i) < 0)
                {
                  itiDoc.TabDocument.m_itiTable.m_sheet.SetValue(i, 0, false);
                }
                else
                {
                  itiDoc.TabDocument.m_itiTable.m_sheet.SetValue(i, 0, true);
                }
              }
            }

            // With the new sheet in place, tables rerun their BeginRow setter first and text
            // rectangles refresh afterwards.
            foreach (ItiDrawObject drwObj in itiDoc.TabDocument.m_listObjects)
            //修正箇所 直前にアプリケーションを呼び出していたデータをコマンド変換した際の、オブジェクト不明エラー対応 by 2010/12/03
            {
              drwObj.m_pDocument = itiDoc.TabDocument;  //アプリケーションを直前に呼び出していない不具合対策

              if (drwObj is ItiTableLink)
              {
                (drwObj as ItiTableLink).BeginRow = (drwObj as ItiTableLink).BeginRow;
              }
              else if (drwObj is ItiGroup)
              {
                foreach (ItiDrawObject obj in (drwObj as ItiGroup).m_listGroupObject)
                {
                  if (obj is ItiTableLink)
                  {
                    (obj as ItiTableLink).BeginRow = (obj as ItiTableLink).BeginRow;
                  }
                }
              }
            }

            foreach (ItiDrawObject drwObj in itiDoc.TabDocument.m_listObjects)
            //修正箇所 直前にアプリケーションを呼び出していたデータをコマンド変換した際の、オブジェクト不明エラー対応 by 2010/12/03
            {
              drwObj.m_pDocument = itiDoc.TabDocument;  //アプリケーションを直前に呼び出していない不具合対策

              if (drwObj is ItiRect)
              {
                (drwObj as ItiRect).Refresh();
              }
              else if (drwObj is ItiGroup)
              {
                foreach (ItiDrawObject obj in (drwObj as ItiGroup).m_listGroupObject)
                {
                  if (obj is ItiRect)
                  {
                    (obj as ItiRect).Refresh();
                  }
                }
              }
            }
          }
        }

        //背景画像の表示設定
        if (HasPrintBackground)
        {
          // Background printing and book mode override the document only when -b or -s was given;
          // otherwise the document's own settings stay.
          itiDoc.TabDocument.m_bPrintBackImage = IsPrintBackground;
        }

        //通知
        if (HasBookPrintMode)
        {
          itiDoc.TabDocument.m_bIsBookPrintMode = IsBookPrintMode;
        }

        int trow = -1;
        int tcol = -1;

        // The spread holds only this page's sheet, which PrintPageOfCommandLine reads as
        // Sheets[0].
        fpSpread.Sheets.Clear();
        if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
        {
          fpSpread.Sheets.Add(itiDoc.TabDocument.m_itiTable.m_sheet);
        }

        // GetPrintInfo fills the print document's settings from the tab document.
        itiDoc.TabDocument.GetPrintInfo(ref printDocument, ref trow, ref tcol);

        if (itiView == null)
        {
          itiView = new ItiObjectView(itiDoc.TabDocument);
        }

        // The -n value becomes the copy count, cast to short.
        printDocument.PrinterSettings.Copies = (short)PageCount;

        // The page and row counters restart for each page's print job.
        nNowPage = 0;
        nCurRowIdx = 0;

        // プリンターの存在チェック
        if (PrinterSettings.InstalledPrinters.Count < 1)
        {
          // With no printer installed the run stops with a message.
          MessageBox.Show(Properties.Resources.NoPrinter, Application.ProductName);
          return false;
        }

        //デフォルトプリンター指定
        if (DefaultPrinter)
        {
          //デフォルトプリンターの取得
          PrinterSettings printerSettings = new PrinterSettings();
          // -dp writes the system default printer's name into both the document and the print job.
          itiDoc.TabDocument.m_strPrinterName = printerSettings.PrinterName;
          printDocument.PrinterSettings.PrinterName = printerSettings.PrinterName;
        }
        //プリンター指定
        else if (PrinterName != "")
        {
          itiDoc.TabDocument.m_strPrinterName = PrinterName;
        }

        bool bFind = false;
        string szFindPrinter = "";

        //プリンターチェック
        for (int printerloop = 0; printerloop < PrinterSettings.InstalledPrinters.Count; printerloop++)
        {
          // An installed printer matches when its name contains the document's printer name,
          // case-sensitively; 'Laser' matches the first installed name that includes 'Laser', and
          // an empty name matches the first installed printer.
          if (PrinterSettings.InstalledPrinters[printerloop].Contains(itiDoc.TabDocument.m_strPrinterName))
          {
            bFind = true;
            szFindPrinter = PrinterSettings.InstalledPrinters[printerloop];
            break;
          }
        }

        if (fpSpread != null
              && fpSpread.Sheets != null
                && fpSpread.Sheets.Count > 0)
        {
          // The starting row is the sheet's active row, saved so tables and text objects can be
          // put back to it after printing.
          nCurRowIdx = fpSpread.Sheets[0].ActiveRowIndex;
        }

        //プリンターが見つからない場合はデフォルトプリンターになる
        if (bFind == false)
        {
          // If no installed printer matches, the user is told and the system default printer is
          // used; a match for a -p name replaces it with the full installed name.
          MessageBox.Show("設定に保存されているプリンターが見つかりませんでした。\nプリンターの再設定を行ってください",
                          Application.ProductName);

          PrinterSettings printerSettings = new PrinterSettings();
          printDocument.PrinterSettings.PrinterName = printerSettings.PrinterName;
        }
        else if (!DefaultPrinter && PrinterName != "")
        {
          printDocument.PrinterSettings.PrinterName = szFindPrinter;
        }

        try
        {
          // Print raises PrintPage once for each printed page, and the handler moves the table
          // start rows as it goes.
          printDocument.Print();

          //アクティブにするシートをコマンドライン印刷の開始行として保存
          bool IsobjTable = false;
          ItiGroup itiGrp = null;

          //テーブルの存在の確認
          foreach (ItiDrawObject obj in itiDoc.TabDocument.m_listObjects)
          {
            // IsobjTable is true when any top-level object or direct group member is a table link
            // or label table; it decides below whether loose text and check objects follow the
            // table row.
            if (obj is ItiTableLink || obj is ItiLabelTable)
            {
              IsobjTable = true;
            }

            if (obj is ItiGroup)
            {
              itiGrp = obj as ItiGroup;
              foreach (ItiDrawObject objG in itiGrp.m_listGroupObject)
              {
                if (objG is ItiTableLink || objG is ItiLabelTable)
                {
                  IsobjTable = true;
                  break;
                }
              }
            }

            if (IsobjTable)
            {
              break;
            }
          }

          // After printing, every table's BeginRow and the sheet's active row are reset to the row
          // saved before Print.
          foreach (ItiDrawObject drwObj in itiDoc.TabDocument.m_listObjects)
          {
            if (drwObj is ItiTableLink || drwObj is ItiLabelTable)
            {
              (drwObj as ItiRectSet).BeginRow = nCurRowIdx;
            }
            else if (drwObj is ItiGroup)
            {
              foreach (ItiDrawObject groupMember in (drwObj as ItiGroup).m_listGroupObject)
              {
                if (groupMember is ItiTableLink || groupMember is ItiLabelTable)
                {
                  (groupMember as ItiRectSet).BeginRow = nCurRowIdx;
                }
              }
            }
          }

          if (fpSpread != null
                && fpSpread.Sheets != null
                  && fpSpread.Sheets.Count > 0)
          {
            fpSpread.Sheets[0].ActiveRowIndex = nCurRowIdx;
          }

          //テーブルする止単独でいる場合の処理（ファイル指定）
          //オブションで *.tp4 か　bookモードの場合は必ずRectの行には値を渡す by 2010/12/03
          foreach (ItiDrawObject drwObj in itiDoc.TabDocument.m_listObjects)
          {
            // Text rectangles and checks take the saved row as their table row only when there is
            // no table or book mode is on; with a table present they are left alone.
            if (drwObj is ItiRect && (!IsobjTable || itiDoc.TabDocument.m_bIsBookPrintMode))
            {
              (drwObj as ItiRect).TableRowIndex = nCurRowIdx;
              (drwObj as ItiRect).Refresh();
            }
            else if (drwObj is ItiCheck && (!IsobjTable || itiDoc.TabDocument.m_bIsBookPrintMode))
            {
              (drwObj as ItiCheck).TableRowIndex = nCurRowIdx;
            }
            else if (drwObj is ItiGroup)
            {
              foreach (ItiDrawObject groupMember in (drwObj as ItiGroup).m_listGroupObject)
              {
                if (groupMember is ItiRect && (!IsobjTable || itiDoc.TabDocument.m_bIsBookPrintMode))
                {
                  (groupMember as ItiRect).TableRowIndex = nCurRowIdx;
                  (groupMember as ItiRect).Refresh();
                }
                else if (groupMember is ItiCheck && (!IsobjTable || itiDoc.TabDocument.m_bIsBookPrintMode))
                {
                  (groupMember as ItiCheck).TableRowIndex = nCurRowIdx;
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          // A printing failure is logged and stops the whole run with false, so the remaining
          // pages are not printed.
          WriteLogFile(ex.ToString());
          return false;
        }
      }

      // After the last page the method still returns false, which makes ProcessArguments and then
      // Main end the application.
      return false;
    }


    /// <summary>
    /// SheetFormula_CellChanged メソッド
    /// </summary>
    /// <param name="sender">object 型</param>
    /// <param name="e">FarPoint.Win.Spread.SheetViewEventArgs 型</param>
    internal static void SheetFormula_CellChanged(object sender, FarPoint.Win.Spread.SheetViewEventArgs e)
    {
      // Events with a negative row or column are ignored.
      if (e.Row < 0 || e.Column < 0)
      {
        return;
      }

      // In command-line mode the private formula sheet and itiDoc are used, otherwise the main
      // window's formula sheet and document.
      FarPoint.Win.Spread.SheetView sheet = IsProcessCommandLine ? fpSheetForFormula : MainFrame.SheetForFormula;
      if (sheet == null)
      {
        return;
      }

      var strCellValue = "";
      // Every cell in the changed block is visited; cells without a bound rectangle, or whose
      // rectangle is not in Formula text mode, are skipped.
      for (int nRow = e.Row; nRow < (e.Row + e.RowCount); ++nRow)
      {
        for (int nCol = e.Column; nCol < (e.Column + e.ColumnCount); ++nCol)
        {
          ItiRect rect = IsProcessCommandLine ? itiDoc.TabDocument.GetCellRect(nRow, nCol) : MainFrame.Document.GetCellRect(nRow, nCol);
          if (rect == null)
          {
            continue;
          }

          strCellValue = Convert.ToString(sheet.GetValue(nRow, nCol));

          ItiRectTextMode textmode = rect.TextMode;

          if (textmode != ItiRectTextMode.Formula)
          {
            continue;
          }

          // The cell's value, converted to text, becomes the rectangle's raw number string.
          rect.m_strNumerical = strCellValue;

          // Spreadsheet error values that start with '#' and end with '!' or '?' blank the text,
          // update the format and repaint the rectangle.
          if (strCellValue.Length > 0 && strCellValue[0] == '#')
          {
            if (strCellValue[strCellValue.Length - 1] == '!' || strCellValue[strCellValue.Length - 1] == '?')
            {
              rect.m_strNumerical = "";
              rect.TextFormat = rect.UnifiedTextFormat(rect.m_strNumerical);
              rect.Invalidate();
              continue;
            }
          }

          // RemoveFormatNumber strips formatting from the string in place, and when it fails the
          // value becomes "0"; either way MakeFormatNumber must produce text, and an empty result
          // throws out of the handler to whatever raised the event.
          if (ItiRect.RemoveFormatNumber(ref rect.m_strNumerical, rect.m_bIsNumber))
          {
            if (rect.MakeFormatNumber() == "")
            {
              //エラー
              throw new Exception();
            }
          }
          else
          {
            rect.m_strNumerical = "0";
            if (rect.MakeFormatNumber() == "")
            {
              //エラー
              throw new Exception();
            }
          }
        }
      }
    }
    /// <summary>
    /// PrintPageOfCommandLine メソッド
    /// </summary>
    /// <param name="sender">object 型</param>
    /// <param name="e">System.Drawing.Printing.PrintPageEventArgs 型</param>
    private static void PrintPageOfCommandLine(object sender, System.Drawing.Printing.PrintPageEventArgs e)
    {
      try
      {
        // Margins are zeroed so the page is drawn against the hardware margins passed to Paint
        // below.
        e.PageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);

        // Without a document or a background image the handler returns before drawing;
        // HasMorePages keeps its default of false, so the job ends.
        if (itiDoc == null)
        {
          return;
        }

        if (itiDoc.TabDocument.BackgroundImage == null)
        {
          return;
        }

        // A current-page print range draws a single page with no table row handling.
        if (printDocument.PrinterSettings.PrintRange != System.Drawing.Printing.PrintRange.CurrentPage)  //テストページ以外
        {
          // GetRowIdxOfPage maps the printed page number to a sheet row; the page is bound to that
          // row only if the row exists and the page lies within FromPage to ToPage, which are
          // 1-based while nNowPage is 0-based.
          int nRowIdx = itiDoc.TabDocument.GetRowIdxOfPage(nNowPage);
          //情報の取得
          if (nRowIdx >= 0
                && nRowIdx < itiDoc.TabDocument.m_itiTable.m_sheet.RowCount
                  && (nNowPage >= printDocument.PrinterSettings.FromPage - 1)
                    && (nNowPage <= printDocument.PrinterSettings.ToPage - 1))
          {
            // The row is selected and made active so the table objects below read it as their
            // starting row.
            fpSpread.Sheets[0].AddSelection(nRowIdx, -1, 1, -1);
            fpSpread.Sheets[0].SetActiveCell(nRowIdx, 0, false);
            // Here only top-level objects are checked for a table.
            bool IsobjTable = false;

            //テーブルの存在の確認
            foreach (ItiDrawObject obj in itiDoc.TabDocument.m_listObjects)
            {
              if (obj is ItiTableLink || obj is ItiLabelTable)
              {
                IsobjTable = true;
                break;
              }
            }

            foreach (ItiDrawObject drwObj in itiDoc.TabDocument.m_listObjects)
            //修正箇所 直前にアプリケーションを呼び出していたデータをコマンド変換した際の、オブジェクト不明エラー対応 by 2010/12/03
            {
              // Outside book mode, tables start at the active row; in book mode they keep their
              // BeginRow.
              if (drwObj is ItiTableLink && !itiDoc.TabDocument.m_bIsBookPrintMode)
              {
                (drwObj as ItiTableLink).BeginRow = fpSpread.Sheets[0].ActiveRowIndex;
              }
              else if (drwObj is ItiLabelTable && !itiDoc.TabDocument.m_bIsBookPrintMode)
              {
                (drwObj as ItiLabelTable).BeginRow = fpSpread.Sheets[0].ActiveRowIndex;
              }
              else if (drwObj is ItiGroup)
              {
                foreach (ItiDrawObject groupMember in (drwObj as ItiGroup).m_listGroupObject)
                {
                  if (groupMember is ItiTableLink && !itiDoc.TabDocument.m_bIsBookPrintMode)
                  {
                    (groupMember as ItiTableLink).BeginRow = fpSpread.Sheets[0].ActiveRowIndex; //Itenm1重複防止
                  }
                  else if (groupMember is ItiLabelTable && !itiDoc.TabDocument.m_bIsBookPrintMode)
                  {
                    (groupMember as ItiLabelTable).BeginRow = fpSpread.Sheets[0].ActiveRowIndex; //Itenm1重複防止
                  }
                }
              }
            }

            foreach (ItiDrawObject drwObj in itiDoc.TabDocument.m_listObjects)
            //修正箇所 直前にアプリケーションを呼び出していたデータをコマンド変換した際の、オブジェクト不明エラー対応 by 2010/12/03
            {
              // Loose text rectangles and checks follow the active row when there is no top-level
              // table or when book mode is on.
              if (drwObj is ItiRect && (!IsobjTable || itiDoc.TabDocument.m_bIsBookPrintMode))
              {
                (drwObj as ItiRect).TableRowIndex = fpSpread.Sheets[0].ActiveRowIndex;
                (drwObj as ItiRect).Refresh();
              }
              else if (drwObj is ItiCheck && (!IsobjTable || itiDoc.TabDocument.m_bIsBookPrintMode))
              {
                (drwObj as ItiCheck).TableRowIndex = fpSpread.Sheets[0].ActiveRowIndex;
              }
              else if (drwObj is ItiGroup)
              {
                foreach (ItiDrawObject groupMember in (drwObj as ItiGroup).m_listGroupObject)
                {
                  if (groupMember is ItiRect && (!IsobjTable || itiDoc.TabDocument.m_bIsBookPrintMode))
                  {
                    (groupMember as ItiRect).TableRowIndex = fpSpread.Sheets[0].ActiveRowIndex;
                    (groupMember as ItiRect).Refresh();
                  }
                  else if (groupMember is ItiCheck && (!IsobjTable || itiDoc.TabDocument.m_bIsBookPrintMode))
                  {
                    (groupMember as ItiCheck).TableRowIndex = fpSpread.Sheets[0].ActiveRowIndex;
                  }
                }
              }
            }

            //複数ページの印刷がある場合は都度印刷を行う
            e.HasMorePages = itiDoc.TabDocument.GetRowIdxOfPage(nNowPage + 1) >= 0
                                && (nNowPage + 1 >= (printDocument.PrinterSettings.FromPage - 1))
                                  && !((nNowPage + 1) > (printDocument.PrinterSettings.ToPage - 1));
          }
          else
          {
            e.HasMorePages = false;
          }
        }
        else
        {
          e.HasMorePages = false;
        }

        // nNowPage advances before drawing. More pages follow while the next page maps to a row
        // and stays within ToPage; with FromPage 1 and ToPage 3, pages 0, 1 and 2 print, and at
        // page 2 the next index 3 exceeds 2, which ends the job.
        nNowPage++;

        //修正箇所 直前にアプリケーションを呼び出していたデータをコマンド変換した際の、オブジェクト不明エラー対応 by 2010/12/03
        itiView.Document = itiDoc.TabDocument;
        // The view draws the tab document offset by the printer's hard margins and by the
        // document's own coordinate origin.
        itiView.Paint(sender, e.Graphics, true, true,
                      new PointF(e.PageSettings.HardMarginX, e.PageSettings.HardMarginY), itiDoc.TabDocument.m_ptCoordinate);

        if (e.HasMorePages == false)
        {
          // After the last page nNowPage is set to -1; ProcessCommandLine sets it back to 0 before
          // the next page's job.
          nNowPage = -1;
          return;
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged rather than passed into the print loop, and HasMorePages keeps
        // whatever value was last assigned.
        WriteLogFile(ex.ToString());
      }
    }
    #endregion COMMAND LINE

    #region COMMAND LINE VAR
    /// <summary>
    /// デフォルトプリンター指定
    /// </summary>
    public static bool DefaultPrinter = false;

    /// <summary>
    /// プリンター名
    /// </summary>
    public static string PrinterName = "";

    /// <summary>
    /// ファイル名
    /// </summary>
    public static string FileName = "";

    /// <summary>
    /// テーブル名
    /// </summary>
    public static string TableName = "";

    /// <summary>
    /// 行
    /// </summary>
    public static List<int> Rows = new List<int>();

    /// <summary>
    /// 頁
    /// </summary>
    public static List<int> Pages = new List<int>();

    /// <summary>
    /// 背景印刷
    /// </summary>
    public static bool IsPrintBackground = false;

    /// <summary>
    /// 印刷フラグ
    /// </summary>
    public static bool HasPrintBackground = false;

    /// <summary>
    /// ブック印刷モード
    /// </summary>
    public static bool IsBookPrintMode = false;

    /// <summary>
    /// ブック印刷モード指定
    /// </summary>
    public static bool HasBookPrintMode = false;

    /// <summary>
    /// すべての行
    /// </summary>
    public static bool IsAllRows = false;

    /// <summary>
    /// すべての頁
    /// </summary>
    public static bool IsAllPages = false;

    /// <summary>
    /// マルチタブ処理
    /// </summary>
    public static bool IsProcessMultiTab = false;

    /// <summary>
    /// コマンドライン指定
    /// </summary>
    public static bool IsProcessCommandLine = false;

    /// <summary>
    /// コマンドラインで起動された
    /// </summary>
    public static bool IsProcessCommandLaunch = false;

    /// <summary>
    /// ページ数
    /// </summary>
    public static int PageCount = 1;
    #endregion COMMAND LINE VAR

    #region COMMAND LINE MEMBER VAR
    /// <summary>
    /// 現在ページ
    /// </summary>
    private static int nNowPage = -1;

    /// <summary>
    /// 印刷行数
    /// </summary>
    private static int nCurRowIdx = 0;

    /// <summary>
    /// スプレッド
    /// </summary>
    public static FarPoint.Win.Spread.FpSpread fpSpread = null;

    /// <summary>
    /// 数式用スプレッド
    /// </summary>
    public static FarPoint.Win.Spread.FpSpread fpSpreadForFormula = null;

    /// <summary>
    /// 数式用シート
    /// </summary>
    public static FarPoint.Win.Spread.SheetView fpSheetForFormula = null;

    /// <summary>
    /// ドキュメント
    /// </summary>
    public static Iti6Document itiDoc = null;

    /// <summary>
    /// ビュー
    /// </summary>
    public static ItiObjectView itiView = null;

    /// <summary>
    /// 印刷
    /// </summary>
    public static System.Drawing.Printing.PrintDocument printDocument = null;
    #endregion COMMAND LINE MEMBER VAR
  }
}

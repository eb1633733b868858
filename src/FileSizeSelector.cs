/*
 * Deletes all named files except the single largest or smallest one, as chosen by the first
 * argument. A first pass checks that each file exists and tracks the best index and size. A second
 * pass deletes the rest only if the first pass found no error; otherwise the usage text is
 * printed.
 */
using System;

namespace keep_file
{
	class FileSizeSelector
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			string final_error_message = "";
			// This needs a mode plus at least two file names. With fewer arguments, only a blank
			// error line and the usage text are printed.
			if(args.Length >= 3)
			{
				bool error_found = false;
				// ToUpper makes the mode match ignore case.
				string cmd = args[0].ToUpper();
				bool keep_largest = true;
				if(cmd == "-KEEP_LARGEST")
				{
					keep_largest = true;
				}
				else if(cmd == "-KEEP_SMALLEST")
				{
					keep_largest = false;
				}
				else
				{
					// An unknown mode leaves the message empty, so only the usage text appears.
					error_found = true;
				}
				if(error_found == false)
				{
					int file_to_keep=-1;
					string file_name__tmp = null;
					long file_length__tmp = -1;
					for(int file_index=1;file_index<args.Length;file_index++)
					{
						string the_file = args[file_index];
						// Every file is checked before anything is deleted, so one missing file
						// means nothing is deleted.
						if(System.IO.File.Exists(args[file_index]) == false)
						{
							final_error_message = "File ("+the_file+") does not exist\n";
							error_found = true;
							break;
						}
						System.IO.FileInfo info = new System.IO.FileInfo(the_file);
						if(file_name__tmp == null)
						{
							file_to_keep = file_index;
							file_name__tmp = the_file;
							file_length__tmp = info.Length;
							continue;
						}
						// The strict comparisons keep the earliest of equal sizes. For example,
						// with sizes 5, 5 and 3, keep_largest keeps the first file.
						if(keep_largest && (info.Length > file_length__tmp))
						{
							file_to_keep = file_index;
							file_name__tmp = the_file;
							file_length__tmp = info.Length;
						}
						else if(keep_largest == false && (info.Length < file_length__tmp))
						{
							file_to_keep = file_index;
							file_name__tmp = the_file;
							file_length__tmp = info.Length;
						}
					}
					if(error_found == false)
					{
						if(file_name__tmp != null)
						{
							string kept_full_path = System.IO.Path.GetFullPath(file_name__tmp);
							// Now we can do the deletion
							for(int file_index=1;file_index<args.Length;file_index++)
							{
								// Comparing full paths, ignoring case, also spares a repeated or
								// differently written path to the kept file.
								if(file_index != file_to_keep &&
									string.Equals(System.IO.Path.GetFullPath(args[file_index]), kept_full_path, StringComparison.OrdinalIgnoreCase) == false)
								{
									System.IO.File.Delete(args[file_index]);
								}
							}
						}
						// Returning here skips the usage output after success.
						return;
					}
				}
			}
			System.Console.WriteLine(final_error_message);
			System.Console.WriteLine("USAGE:\nkeep_file -keep_smallest file1 file2 file3 ... fileN\nkeep_file -keep_largest file1 file2 file3 ... fileN\n-keep_smallest will delete all of the files except the smallest one\n-keep_largest will delete all of the files except for the largest one\n\n\nLicense: Public domain\n");
		}
	}
}

namespace melriTor.Core.Cds.Parser.Legacy;

public enum DialogResult { None, OK, Cancel, Abort, Retry, Ignore, Yes, No }

public enum MessageBoxButtons { OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel }

public enum MessageBoxIcon { None = 0, Hand = 16, Stop = 16, Error = 16, Question = 32, Exclamation = 48, Warning = 48, Asterisk = 64, Information = 64 }

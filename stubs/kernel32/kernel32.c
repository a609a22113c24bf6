/*
 * Windows の kernel32.dll のコンソール API の代替 (stubs)。
 * Mono では kernel32.dll がランタイム自身に割り当てられ、以下の関数が無いため、
 * exe の config の dllmap でこのライブラリ (libkernel32.so) に割り当てる。
 * Linux のプロセスは起動元の端末に最初から接続されているので、Windows で
 * 既にコンソールを持つプロセスと同じく、AttachConsole / AllocConsole は失敗 (0) を返す。
 */
int AttachConsole(unsigned int dwProcessId) { return 0; }
int AllocConsole(void) { return 0; }
int FreeConsole(void) { return 1; }

/* Stand-in for the Windows API (kernel32.dll): ReadProcessMemory and WriteProcessMemory as the mod
   calls them, acting on this process whatever handle is passed. Memory that cannot be read or
   written makes the call return false and leaves the buffer as it was, as the real call does. */
#define _GNU_SOURCE
#include <sys/uio.h>
#include <unistd.h>

int ReadProcessMemory(void *process, void *address, void *buffer, int size, size_t *read) {
  struct iovec local = { buffer, size }, remote = { address, size };
  ssize_t n = process_vm_readv(getpid(), &local, 1, &remote, 1, 0);
  *read = n < 0 ? 0 : n;
  return n == size;
}

int WriteProcessMemory(void *process, void *address, const void *buffer, int size, size_t *written) {
  struct iovec local = { (void *)buffer, size }, remote = { address, size };
  ssize_t n = process_vm_writev(getpid(), &local, 1, &remote, 1, 0);
  *written = n < 0 ? 0 : n;
  return n == size;
}

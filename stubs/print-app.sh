#!/bin/sh
# Stand-in for the print application that VB_license starts (see README): appends the
# arguments of each start as one line to print-app.log beside this script.
echo "$*" >> "$(dirname "$0")/print-app.log"

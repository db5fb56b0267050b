#!/bin/sh
# Stand-in for the code-signing script, called as: SignFile.bat <base folder> <file> [<user> <password>]
# It does not sign: signing needs the owner's certificate and signing service, which are not here.
# It fails when the file does not exist, else says that it signed the file. It never prints the password.
if [ ! -f "$2" ]; then
    echo "Cannot sign $2: the file does not exist"
    exit 1
fi
echo "Signed $2"
